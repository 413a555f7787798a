##remark Alter job <%~name%>
DECLARE @command nvarchar(max)
EXEC msdb.dbo.sp_update_job @job_name = <%name%>, @enabled = <%new.enabled%>, @description = <%new.description%>, @category_name = <%new.category%>, @owner_login_name = <%new.owner%>,
	@notify_level_eventlog = <%new.notify_level_eventlog%>, @notify_level_email = <%new.notify_level_email%>, @notify_level_netsend = <%new.notify_level_netsend%>, @notify_level_page = <%new.notify_level_page%>,
	@notify_email_operator_name = <%new.notify_email_operator%>, @notify_netsend_operator_name = <%new.notify_netsend_operator%>, @notify_page_operator_name = <%new.notify_page_operator%>, @delete_level = <%new.delete_level%>
##if not equal jobsteps
EXEC msdb.dbo.sp_delete_jobstep @job_name = <%name%>, @step_id = 0
##foreach new.jobsteps
##include Job.Step.ts
##endfor
##endif
##if exists new.jobsteps.step1
EXEC msdb.dbo.sp_update_job @job_name = <%name%>, @start_step_id = <%new.start_step_id%>
##endif
##foreach all.jobschedules
##if not exists new or not equal
##if exists old.freq_type
EXEC msdb.dbo.sp_delete_jobschedule @job_name = <%parent.parent.name%>, @name = <%old#name#%>
##endif
##if not exists old.freq_type and exists old
EXEC msdb.dbo.sp_detach_schedule @job_name = <%parent.parent.name%>, @schedule_name = <%old#name#%>
##endif
##if exists new
##include Job.Schedule.ts
##endif
##endif
##endfor
##if new.type 0 and not old.type 0
EXEC msdb.dbo.sp_delete_jobserver @job_name = <%name%>, @server_name = N'(local)'
##endif

##remark Create job <%~name%>
DECLARE @command nvarchar(max)
EXEC msdb.dbo.sp_add_job @job_name = <%name%>, @enabled = <%new.enabled%>, @description = <%new.description%>, @category_name = <%new.category%>, @owner_login_name = <%new.owner%>,
	@notify_level_eventlog = <%new.notify_level_eventlog%>, @notify_level_email = <%new.notify_level_email%>, @notify_level_netsend = <%new.notify_level_netsend%>, @notify_level_page = <%new.notify_level_page%>,
	@notify_email_operator_name = <%new.notify_email_operator%>, @notify_netsend_operator_name = <%new.notify_netsend_operator%>, @notify_page_operator_name = <%new.notify_page_operator%>, @delete_level = <%new.delete_level%>
##foreach new.jobsteps
##include Job.Step.ts
##endfor
##if exists new.jobsteps.step1
EXEC msdb.dbo.sp_update_job @job_name = <%name%>, @start_step_id = <%new.start_step_id%>
##endif
##foreach new.jobschedules
##include Job.Schedule.ts
##endfor
##if not new.type 0
EXEC msdb.dbo.sp_add_jobserver @job_name = <%name%>, @server_name = N'(local)'
##endif

SET @command = CAST(N'' AS nvarchar(max)) + <%+new.command%>
EXEC msdb.dbo.sp_add_jobstep @job_name = <%parent.parent.name%>, @step_id = <%new.step_id%>, @step_name = <%new.step_name%>, @subsystem = <%new.subsystem%>, @command = @command, @flags = <%new.flags%>,
	@cmdexec_success_code = <%new.cmdexec_success_code%>, @on_success_action = <%new.on_success_action%>, @on_success_step_id = <%new.on_success_step_id%>, @on_fail_action = <%new.on_fail_action%>, @on_fail_step_id = <%new.on_fail_step_id%>,
	@server = <%new.server%>, @database_name = <%new.database_name%>, @database_user_name = <%new.database_user_name%>, @retry_attempts = <%new.retry_attempts%>, @retry_interval = <%new.retry_interval%>,
	@os_run_priority = <%new.os_run_priority%>, @output_file_name = <%new.output_file_name%>
##if not new.proxy_name null and not new.proxy_name ''
	, @proxy_name = <%new.proxy_name%>
##endif

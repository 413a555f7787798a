##remark Create schedule <%~new#name#%>
EXEC msdb.dbo.sp_add_schedule @schedule_name = <%new#name#%>, @enabled = <%new.enabled%>, @freq_type = <%new.freq_type%>, @freq_interval = <%new.freq_interval%>,
	@freq_subday_type = <%new.freq_subday_type%>, @freq_subday_interval = <%new.freq_subday_interval%>, @freq_relative_interval = <%new.freq_relative_interval%>, @freq_recurrence_factor = <%new.freq_recurrence_factor%>,
	@active_start_date = <%new.active_start_date%>, @active_end_date = <%new.active_end_date%>, @active_start_time = <%new.active_start_time%>, @active_end_time = <%new.active_end_time%>

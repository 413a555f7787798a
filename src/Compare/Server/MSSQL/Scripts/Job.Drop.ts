##remark Drop job <%~name%>
EXEC msdb.dbo.sp_delete_job @job_name = <%name%>, @delete_unused_schedule = 0

##if defined generatedeleteheaders
-- Drop job <%~name%>
##endif
EXEC msdb.dbo.sp_delete_job @job_name = <%name%>, @delete_unused_schedule = 0

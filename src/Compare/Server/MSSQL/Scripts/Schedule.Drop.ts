##if defined generatedeleteheaders
-- Drop schedule <%~old#name#%>
##endif
EXEC msdb.dbo.sp_delete_schedule @schedule_id = <%old#id#%>, @force_delete = 1

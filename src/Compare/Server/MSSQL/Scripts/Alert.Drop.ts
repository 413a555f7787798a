##if defined generatedeleteheaders
-- Drop alert <%~name%>
##endif
EXEC msdb.dbo.sp_delete_alert @name = <%name%>

##if defined generatedeleteheaders
-- Drop operator <%~name%>
##endif
EXEC msdb.dbo.sp_delete_operator @name = <%name%>

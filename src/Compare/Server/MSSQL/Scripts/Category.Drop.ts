##if defined generatedeleteheaders
-- Drop category <%~name%>
##endif
EXEC msdb.dbo.sp_delete_category @class = <%old#class#%>, @name = <%name%>

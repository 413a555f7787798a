##remark Drop category <%~name%>
EXEC msdb.dbo.sp_delete_category @class = <%old#class#%>, @name = <%name%>

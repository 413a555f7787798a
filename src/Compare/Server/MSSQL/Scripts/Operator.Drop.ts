##remark Drop operator <%~name%>
EXEC msdb.dbo.sp_delete_operator @name = <%name%>

##remark Drop alert <%~name%>
EXEC msdb.dbo.sp_delete_alert @name = <%name%>

##remark Drop proxy <%~name%>
EXEC msdb.dbo.sp_delete_proxy @proxy_name = <%name%>

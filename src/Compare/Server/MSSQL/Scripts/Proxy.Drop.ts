##if defined generatedeleteheaders
-- Drop proxy <%~name%>
##endif
EXEC msdb.dbo.sp_delete_proxy @proxy_name = <%name%>

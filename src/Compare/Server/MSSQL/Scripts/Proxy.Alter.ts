##remark Alter proxy <%~name%>
EXEC msdb.dbo.sp_update_proxy @proxy_name = <%name%>, @credential_name = <%new.credential%>, @enabled = <%new.enabled%>, @description = <%new.description%>
##include Proxy.Grants.ts

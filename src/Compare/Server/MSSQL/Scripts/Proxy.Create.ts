##remark Create proxy <%~name%>
EXEC msdb.dbo.sp_add_proxy @proxy_name = <%name%>, @credential_name = <%new.credential%>, @enabled = <%new.enabled%>, @description = <%new.description%>
##include Proxy.Grants.ts

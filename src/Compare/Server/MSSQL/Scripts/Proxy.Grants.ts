##foreach new.sybsystems
##if not exists old
EXEC msdb.dbo.sp_grant_proxy_to_subsystem @proxy_name = <%parent.parent.name%>, @subsystem_name = <%name%>
##endif
##endfor
##foreach old.sybsystems
##if not exists new
EXEC msdb.dbo.sp_revoke_proxy_from_subsystem @proxy_name = <%parent.parent.name%>, @subsystem_name = <%name%>
##endif
##endfor
##foreach new.principals
##if not exists old
##if new#type# 'server_role'
EXEC msdb.dbo.sp_grant_login_to_proxy @fixed_server_role = <%name%>, @proxy_name = <%parent.parent.name%>
##else
##if new#type# 'database_role'
EXEC msdb.dbo.sp_grant_login_to_proxy @msdb_role = <%name%>, @proxy_name = <%parent.parent.name%>
##else
EXEC msdb.dbo.sp_grant_login_to_proxy @login_name = <%name%>, @proxy_name = <%parent.parent.name%>
##endif
##endif
##endif
##endfor
##foreach old.principals
##if not exists new
EXEC msdb.dbo.sp_revoke_login_from_proxy @name = <%name%>, @proxy_name = <%parent.parent.name%>
##endif
##endfor

##remark Alter SQL Server Agent general properties
##foreach new
##if not equal and not name 'startup_account'
EXEC msdb.dbo.sp_set_sqlagent_properties @<%!name%> = <%new%>
##endif
##endfor
##if not equal host_login_name and not new#host_login_password# null
EXEC msdb.dbo.sp_set_sqlagent_properties @host_login_password = <%^new#host_login_password#%>
##endif

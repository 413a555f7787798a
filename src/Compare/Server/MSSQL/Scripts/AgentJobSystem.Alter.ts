##remark Alter SQL Server Agent job system properties
##foreach new
##if not equal and not name 'msx_server_name'
EXEC msdb.dbo.sp_set_sqlagent_properties @<%!name%> = <%new%>
##endif
##endfor
##if not new#cmdexec_account# null
EXEC msdb.dbo.sp_set_sqlagent_properties @cmdexec_account = <%^new#cmdexec_account#%>
##endif

##remark Alter configuration option <%~name%>
##if new#is_advanced# = 1
EXEC master.dbo.sp_configure N'show advanced options', 1
RECONFIGURE WITH OVERRIDE
##endif
EXEC master.dbo.sp_configure <%name%>, <%new%>
RECONFIGURE WITH OVERRIDE
##if new#is_dynamic# = 0
PRINT N'Warning: the new value of ' + <%name%> + N' takes effect after the server is restarted.'
##endif

##foreach new.options
##if not exists old
EXEC master.dbo.sp_serveroption @server = <%parent.parent.name%>, @optname = <%name%>, @optvalue = N'true'
##endif
##endfor
##foreach old.options
##if not exists new
EXEC master.dbo.sp_serveroption @server = <%parent.parent.name%>, @optname = <%name%>, @optvalue = N'false'
##endif
##endfor
##if not equal connect_timeout and exists new.connect_timeout
EXEC master.dbo.sp_serveroption @server = <%name%>, @optname = N'connect timeout', @optvalue = N'<%!new.connect_timeout%>'
##endif
##if not equal query_timeout and exists new.query_timeout
EXEC master.dbo.sp_serveroption @server = <%name%>, @optname = N'query timeout', @optvalue = N'<%!new.query_timeout%>'
##endif
##if not equal collation_name and not new.collation_name null
EXEC master.dbo.sp_serveroption @server = <%name%>, @optname = N'collation name', @optvalue = <%new.collation_name%>
##endif

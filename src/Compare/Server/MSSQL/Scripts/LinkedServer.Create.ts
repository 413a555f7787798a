##remark Create linked server <%~name%>
##if new.server_type 'remote'
EXEC master.dbo.sp_addserver @server = <%name%>
##else
##if new.srvproduct 'sql server'
EXEC master.dbo.sp_addlinkedserver @server = <%name%>, @srvproduct = N'SQL Server'
##else
EXEC master.dbo.sp_addlinkedserver @server = <%name%>, @srvproduct = <%new.srvproduct%>, @provider = <%new.providername%>, @datasrc = <%new.datasource%>, @location = <%new.location%>, @provstr = <%new.providerstring%>, @catalog = <%new.catalog%>
##endif
##endif
##include LinkedServer.Options.ts

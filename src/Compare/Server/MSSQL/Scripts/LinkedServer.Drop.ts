##if defined generatedeleteheaders
-- Drop linked server <%~name%>
##endif
IF EXISTS (SELECT * FROM master.dbo.sysservers WHERE srvname = <%name%> AND srvid <> 0)
	EXEC master.dbo.sp_dropserver @server = <%name%>, @droplogins = N'droplogins'

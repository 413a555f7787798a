##remark Create DTS package <%~name%>
DECLARE @categoryid uniqueidentifier
SELECT @categoryid = id FROM msdb.dbo.sysdtscategories WHERE name = N'LOCAL_DEFAULT'
EXEC msdb.dbo.sp_add_dtspackage @name = <%name%>, @id = <%new.packageid%>, @versionid = <%new.versionid%>, @description = <%new.description%>,
	@categoryid = @categoryid, @owner = <%new.owner%>, @packagedata = <%new#packagedata#%>, @packagetype = <%new.packagetype%>

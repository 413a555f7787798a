##if defined generatedeleteheaders
-- Drop DTS package <%~name%>
##endif
EXEC msdb.dbo.sp_drop_dtspackage @name = <%name%>, @id = <%old.packageid%>, @versionid = NULL

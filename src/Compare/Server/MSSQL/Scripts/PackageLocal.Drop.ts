##remark Drop DTS package <%~name%>
EXEC msdb.dbo.sp_drop_dtspackage @name = <%name%>, @id = <%old.packageid%>, @versionid = NULL

##region ObjectType ObjectName
##remark Alter ObjectType ObjectName
EXEC msdb.dbo.sp_update_object @name = N'ObjectName', @enabled = 1
##endregion
GO
##if defined generatedeleteheaders
-- Drop ObjectType OtherName
##endif
EXEC msdb.dbo.sp_delete_object @name = N'OtherName'
GO

##region ObjectType ObjectName
##remark Alter ObjectType ObjectName
EXEC msdb.dbo.sp_update_object @name = N'ObjectName', @enabled = 1
##endregion

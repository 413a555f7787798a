##remark Synchronization script end
SET NOCOUNT OFF
GO

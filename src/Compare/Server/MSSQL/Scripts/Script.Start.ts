##remark Synchronization script start
SET NOCOUNT ON
USE master
GO

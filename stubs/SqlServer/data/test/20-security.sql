-- Stand-in data for SQL Server, TESTSQL: logins, server roles, credentials
INSERT INTO master.sys.credentials VALUES
	(65537, N'ReportCredential', N'CORP\report_test', '2008-03-02 11:05:00', '2009-02-20 10:00:00'),
	(65538, N'TestCredential', N'CORP\test_svc', '2009-02-20 10:05:00', '2009-02-20 10:05:00')
INSERT INTO master.sys.server_principals VALUES
	(N'sa', 1, 0x01, 'S', N'SQL_LOGIN', 0, '2003-04-08 09:10:35', '2009-03-10 08:00:00', N'master', N'us_english', NULL),
	(N'public', 2, 0x02, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'sysadmin', 3, 0x03, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'bulkadmin', 10, 0x0A, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'dbcreator', 9, 0x09, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'diskadmin', 8, 0x08, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'CORP\dba_team', 256, 0x010500000000000515000000A065CF7E784B9B5FE77C8770D1040000, 'G', N'WINDOWS_GROUP', 0, '2008-03-02 10:00:00', '2008-03-02 10:00:00', N'master', N'us_english', NULL),
	(N'report_user', 258, 0x5A6F0B7E2C4D4A1F9E3B7C2D1A0F8E61, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:02:00', '2008-03-02 10:02:00', N'Reporting', N'us_english', 65537),
	(N'app_writer', 259, 0x3C1E5D7A9B2F4E6D8A0C1B3E5F7A9C2D, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:03:00', '2009-02-20 10:20:00', N'OrdersTest', N'us_english', NULL),
	(N'test_runner', 261, 0x9E1C3A5B7D0F2E4C6A8B0D1F3E5C7A9B, 'S', N'SQL_LOGIN', 0, '2009-02-20 10:30:00', '2009-02-20 10:30:00', N'OrdersTest', N'us_english', NULL)
INSERT INTO master.sys.sql_logins (name, principal_id, sid, type, type_desc, is_disabled, create_date, modify_date, default_database_name,
	default_language_name, credential_id, is_policy_checked, is_expiration_checked, password_hash) VALUES
	(N'sa', 1, 0x01, 'S', N'SQL_LOGIN', 0, '2003-04-08 09:10:35', '2009-03-10 08:00:00', N'master', N'us_english', NULL, 1, 0, 0x01005A1B2C3DB26F2AED551016FE64AA08136F05CEA5CC990B7D),
	(N'report_user', 258, 0x5A6F0B7E2C4D4A1F9E3B7C2D1A0F8E61, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:02:00', '2008-03-02 10:02:00', N'Reporting', N'us_english', 65537, 1, 0, 0x0100112233443293145CEA92D4A333F93D6442150A092DA0914E),
	(N'app_writer', 259, 0x3C1E5D7A9B2F4E6D8A0C1B3E5F7A9C2D, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:03:00', '2009-02-20 10:20:00', N'OrdersTest', N'us_english', NULL, 0, 0, 0x01000A0B0C0D4068AA291CD1F865BEF18B003BDABF1062F008C1),
	(N'test_runner', 261, 0x9E1C3A5B7D0F2E4C6A8B0D1F3E5C7A9B, 'S', N'SQL_LOGIN', 0, '2009-02-20 10:30:00', '2009-02-20 10:30:00', N'OrdersTest', N'us_english', NULL, 0, 0, 0x0100DEADBEEFE0DC616BDD887A232196AC9079B2F593A37F8404)
INSERT INTO master.dbo.syslogins (sid, status, createdate, updatedate, name, dbname, password, language, denylogin, hasaccess, isntname, isntgroup,
	isntuser, sysadmin, securityadmin, serveradmin, setupadmin, processadmin, diskadmin, dbcreator, bulkadmin, loginname)
	SELECT sid, 9, create_date, modify_date, name, default_database_name, NULL, default_language_name, 0, 1,
		CASE WHEN type IN ('U', 'G') THEN 1 ELSE 0 END, CASE WHEN type = 'G' THEN 1 ELSE 0 END, CASE WHEN type = 'U' THEN 1 ELSE 0 END,
		0, 0, 0, 0, 0, 0, 0, 0, name
	FROM master.sys.server_principals WHERE type IN ('S', 'U', 'G')
INSERT INTO master.dbo.sp_helpsrvrolemember (ServerRole, MemberName, MemberSID) VALUES
	(N'sysadmin', N'sa', 0x01),
	(N'sysadmin', N'CORP\dba_team', 0x010500000000000515000000A065CF7E784B9B5FE77C8770D1040000),
	(N'bulkadmin', N'app_writer', 0x3C1E5D7A9B2F4E6D8A0C1B3E5F7A9C2D),
	(N'dbcreator', N'test_runner', 0x9E1C3A5B7D0F2E4C6A8B0D1F3E5C7A9B)
UPDATE master.dbo.syslogins SET sysadmin = 1 WHERE name IN (N'sa', N'CORP\dba_team')
UPDATE master.dbo.syslogins SET bulkadmin = 1 WHERE name = N'app_writer'
UPDATE master.dbo.syslogins SET dbcreator = 1 WHERE name = N'test_runner'
INSERT INTO master.sys.certificates VALUES
	(N'MirroringCert', 256, 1, 'MK', N'ENCRYPTED_BY_MASTER_KEY', 1, N'TESTSQL mirroring', N'1a 2b 3c 4d', 0x0106000000000009010000001A2B3C4D,
		N'Database mirroring certificate', '2012-01-01', '2008-03-01', 0x8A1F3C5E7B9D2F4A6C8E0B1D3F5A7C9E2B4D6F80)
GO

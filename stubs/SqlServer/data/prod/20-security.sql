-- Stand-in data for SQL Server, PRODSQL: logins, server roles, credentials
INSERT INTO master.sys.credentials VALUES
	(65536, N'BackupCredential', N'CORP\backup_svc', '2008-03-02 11:00:00', '2008-03-02 11:00:00'),
	(65537, N'ReportCredential', N'CORP\report', '2008-03-02 11:05:00', '2008-06-01 09:30:00')
INSERT INTO master.sys.server_principals VALUES
	(N'sa', 1, 0x01, 'S', N'SQL_LOGIN', 0, '2003-04-08 09:10:35', '2009-03-10 08:00:00', N'master', N'us_english', NULL),
	(N'public', 2, 0x02, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'sysadmin', 3, 0x03, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'dbcreator', 9, 0x09, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'diskadmin', 8, 0x08, 'R', N'SERVER_ROLE', 0, '2009-03-10 08:00:00', '2009-03-10 08:00:00', NULL, NULL, NULL),
	(N'CORP\dba_team', 256, 0x010500000000000515000000A065CF7E784B9B5FE77C8770D1040000, 'G', N'WINDOWS_GROUP', 0, '2008-03-02 10:00:00', '2008-03-02 10:00:00', N'master', N'us_english', NULL),
	(N'CORP\backup_svc', 257, 0x010500000000000515000000A065CF7E784B9B5FE77C877051040000, 'U', N'WINDOWS_LOGIN', 0, '2008-03-02 10:01:00', '2008-03-02 10:01:00', N'master', N'us_english', 65536),
	(N'report_user', 258, 0x5A6F0B7E2C4D4A1F9E3B7C2D1A0F8E61, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:02:00', '2008-03-02 10:02:00', N'Reporting', N'us_english', 65537),
	(N'app_writer', 259, 0x3C1E5D7A9B2F4E6D8A0C1B3E5F7A9C2D, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:03:00', '2009-01-15 14:20:00', N'Orders', N'us_english', NULL),
	(N'app_reader', 260, 0x7D2A4C6E8F0B1D3A5C7E9F1B3D5A7C9E, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:04:00', '2008-03-02 10:04:00', N'Orders', N'Deutsch', NULL)
INSERT INTO master.sys.sql_logins (name, principal_id, sid, type, type_desc, is_disabled, create_date, modify_date, default_database_name,
	default_language_name, credential_id, is_policy_checked, is_expiration_checked, password_hash) VALUES
	(N'sa', 1, 0x01, 'S', N'SQL_LOGIN', 0, '2003-04-08 09:10:35', '2009-03-10 08:00:00', N'master', N'us_english', NULL, 1, 0, 0x01005A1B2C3DB26F2AED551016FE64AA08136F05CEA5CC990B7D),
	(N'report_user', 258, 0x5A6F0B7E2C4D4A1F9E3B7C2D1A0F8E61, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:02:00', '2008-03-02 10:02:00', N'Reporting', N'us_english', 65537, 1, 0, 0x0100112233443293145CEA92D4A333F93D6442150A092DA0914E),
	(N'app_writer', 259, 0x3C1E5D7A9B2F4E6D8A0C1B3E5F7A9C2D, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:03:00', '2009-01-15 14:20:00', N'Orders', N'us_english', NULL, 1, 1, 0x0100A0B0C0D0AE2A01669428C90AC9D7550CB6CDAD6EA628D7E7),
	(N'app_reader', 260, 0x7D2A4C6E8F0B1D3A5C7E9F1B3D5A7C9E, 'S', N'SQL_LOGIN', 0, '2008-03-02 10:04:00', '2008-03-02 10:04:00', N'Orders', N'Deutsch', NULL, 0, 0, 0x0100CAFEBABECDAC53C0558284E58724F575DB994AD9662E15CF)
INSERT INTO master.dbo.syslogins (sid, status, createdate, updatedate, name, dbname, password, language, denylogin, hasaccess, isntname, isntgroup,
	isntuser, sysadmin, securityadmin, serveradmin, setupadmin, processadmin, diskadmin, dbcreator, bulkadmin, loginname)
	SELECT sid, 9, create_date, modify_date, name, default_database_name, NULL, default_language_name, 0, 1,
		CASE WHEN type IN ('U', 'G') THEN 1 ELSE 0 END, CASE WHEN type = 'G' THEN 1 ELSE 0 END, CASE WHEN type = 'U' THEN 1 ELSE 0 END,
		0, 0, 0, 0, 0, 0, 0, 0, name
	FROM master.sys.server_principals WHERE type IN ('S', 'U', 'G')
INSERT INTO master.dbo.sp_helpsrvrolemember (ServerRole, MemberName, MemberSID) VALUES
	(N'sysadmin', N'sa', 0x01),
	(N'sysadmin', N'CORP\dba_team', 0x010500000000000515000000A065CF7E784B9B5FE77C8770D1040000),
	(N'diskadmin', N'CORP\backup_svc', 0x010500000000000515000000A065CF7E784B9B5FE77C877051040000),
	(N'dbcreator', N'app_writer', 0x3C1E5D7A9B2F4E6D8A0C1B3E5F7A9C2D)
UPDATE master.dbo.syslogins SET sysadmin = 1 WHERE name IN (N'sa', N'CORP\dba_team')
UPDATE master.dbo.syslogins SET diskadmin = 1 WHERE name = N'CORP\backup_svc'
UPDATE master.dbo.syslogins SET dbcreator = 1 WHERE name = N'app_writer'
INSERT INTO master.sys.certificates VALUES
	(N'MirroringCert', 256, 1, 'MK', N'ENCRYPTED_BY_MASTER_KEY', 1, N'PRODSQL mirroring', N'1a 2b 3c 4d', 0x0106000000000009010000001A2B3C4D,
		N'Database mirroring certificate', '2012-01-01', '2008-03-01', 0x8A1F3C5E7B9D2F4A6C8E0B1D3F5A7C9E2B4D6F80)
GO

-- Stand-in data for SQL Server, TESTSQL: endpoints, linked servers, server triggers
INSERT INTO master.sys.endpoints VALUES
	(N'Mirroring', 65536, 1, 2, N'TCP', 4, N'DATABASE_MIRRORING', 0, N'STARTED', 0),
	(N'BrokerEndpoint', 65538, 1, 2, N'TCP', 3, N'SERVICE_BROKER', 0, N'STARTED', 0)
INSERT INTO master.sys.tcp_endpoints VALUES (N'Mirroring', 65536, 5023, 0, NULL), (N'BrokerEndpoint', 65538, 4022, 0, NULL)
INSERT INTO master.sys.database_mirroring_endpoints VALUES
	(N'Mirroring', 65536, 3, N'ALL', 1, 4, N'CERTIFICATE', 256, 1, N'RC4')
INSERT INTO master.sys.service_broker_endpoints VALUES
	(N'BrokerEndpoint', 65538, 1, 10, 3, N'NEGOTIATE', 0, 1, N'RC4')
INSERT INTO master.sys.http_endpoints VALUES
	(N'OrdersService', 65537, N'PRODSQL', N'/orders', 1, 80, 0, 443, 0, 0, 0, 0, 0, 1, NULL, NULL, 0)
INSERT INTO master.sys.soap_endpoints VALUES
	(N'OrdersService', 65537, 0, N'master.sys.sp_http_generate_wsdl_defaultcomplexorsimple', N'Orders', N'http://corp.example/orders', 1, N'STANDARD', 1, 0, 60, N'WINDOWS', 8192)
INSERT INTO master.sys.endpoint_webmethods VALUES
	(65537, N'http://corp.example/orders', N'GetOrder', N'[Orders].[dbo].[GetOrder]', 1, N'STANDARD', 1, N'ALL_RESULTS'),
	(65537, N'http://corp.example/orders', N'ListOrders', N'[Orders].[dbo].[ListOrders]', 1, N'STANDARD', 1, N'ALL_RESULTS')
INSERT INTO master.dbo.sp_helpserver VALUES
	(N'TESTSQL', N'TESTSQL', N'rpc,rpc out,use remote collation', '0   ', NULL, 0, 0),
	(N'REPORTSRV', N'reportsrv.corp.example', N'rpc,rpc out,data access,use remote collation', '1   ', NULL, 0, 0),
	(N'LEGACYDB', N'legacy.corp.example', N'data access,use remote collation', '2   ', NULL, 30, 1200),
	(N'TESTLINK', N'testlink.corp.example', N'rpc,data access,use remote collation', '3   ', NULL, 0, 0)
INSERT INTO master.dbo.sysservers (srvid, srvstatus, srvname, srvproduct, providername, datasource, location, providerstring, schemadate, catalog,
	srvcollation, connecttimeout, querytimeout, srvnetname, isremote, rpc, pub, sub, dist, dpub, rpcout, dataaccess, collationcompatible, system,
	useremotecollation, lazyschemavalidation, collation) VALUES
	(0, 1089, N'TESTSQL', N'SQL Server', N'SQLOLEDB', N'TESTSQL', NULL, NULL, '2008-03-02 10:00:00', NULL, NULL, 0, 0, 'TESTSQL', 1, 1, 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, NULL),
	(1, 1249, N'REPORTSRV', N'SQL Server', N'SQLNCLI', N'reportsrv.corp.example', NULL, NULL, '2008-03-02 10:00:00', N'Reporting', NULL, 0, 0, 'reportsrv.corp.example', 0, 1, 0, 0, 0, 0, 1, 1, 0, 0, 1, 0, NULL),
	(2, 1184, N'LEGACYDB', N'Oracle', N'MSDAORA', N'LEGACY', NULL, NULL, '2008-05-20 16:45:00', NULL, NULL, 30, 1200, 'legacy.corp.example', 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, NULL),
	(3, 1185, N'TESTLINK', N'SQL Server', N'SQLNCLI', N'testlink.corp.example', NULL, NULL, '2009-02-20 11:00:00', N'OrdersTest', NULL, 0, 0, 'testlink.corp.example', 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, NULL)
INSERT INTO master.sys.server_triggers VALUES
	(N'trg_audit_logins', 1237579447, 100, N'SERVER', 0, 'TR', N'SQL_TRIGGER', '2008-03-02 12:00:00', '2008-11-20 09:15:00', 0, 0),
	(N'trg_clr_audit', 1269579561, 100, N'SERVER', 0, 'TA', N'CLR_TRIGGER', '2009-02-20 12:00:00', '2009-02-20 12:00:00', 0, 1)
INSERT INTO master.sys.server_trigger_events VALUES
	(1237579447, 102, N'CREATE_LOGIN', 1, 0, 0), (1237579447, 104, N'DROP_LOGIN', 1, 0, 0),
	(1237579447, 105, N'ALTER_LOGIN', 1, 0, 0),
	(1269579561, 203, N'DROP_DATABASE', 1, 0, 0)
INSERT INTO master.sys.server_sql_modules VALUES
	(1237579447, N'CREATE TRIGGER trg_audit_logins ON ALL SERVER FOR CREATE_LOGIN, DROP_LOGIN, ALTER_LOGIN
AS
BEGIN
	SET NOCOUNT ON;
	INSERT INTO master.dbo.login_audit (event_data, changed_by, changed_at) VALUES (EVENTDATA(), ORIGINAL_LOGIN(), GETDATE());
END', 1, 1, NULL)
INSERT INTO master.sys.server_assembly_modules VALUES
	(1269579561, 65536, N'Corp.Audit.Triggers', N'OnDropDatabase', 256)
GO

-- Stand-in data for SQL Server, PRODSQL: endpoints, linked servers, server triggers
INSERT INTO master.sys.endpoints VALUES
	(N'Mirroring', 65536, 1, 2, N'TCP', 4, N'DATABASE_MIRRORING', 0, N'STARTED', 0),
	(N'OrdersService', 65537, 256, 1, N'HTTP', 1, N'SOAP', 0, N'STARTED', 0)
INSERT INTO master.sys.tcp_endpoints VALUES (N'Mirroring', 65536, 5022, 0, NULL)
INSERT INTO master.sys.database_mirroring_endpoints VALUES
	(N'Mirroring', 65536, 3, N'ALL', 1, 4, N'CERTIFICATE', 256, 2, N'AES')
INSERT INTO master.sys.http_endpoints VALUES
	(N'OrdersService', 65537, N'PRODSQL', N'/orders', 1, 80, 0, 443, 0, 0, 0, 0, 0, 1, NULL, NULL, 0)
INSERT INTO master.sys.soap_endpoints VALUES
	(N'OrdersService', 65537, 0, N'master.sys.sp_http_generate_wsdl_defaultcomplexorsimple', N'Orders', N'http://corp.example/orders', 1, N'STANDARD', 1, 0, 60, N'WINDOWS', 8192)
INSERT INTO master.sys.endpoint_webmethods VALUES
	(65537, N'http://corp.example/orders', N'GetOrder', N'[Orders].[dbo].[GetOrder]', 1, N'STANDARD', 1, N'ALL_RESULTS'),
	(65537, N'http://corp.example/orders', N'ListOrders', N'[Orders].[dbo].[ListOrders]', 1, N'STANDARD', 1, N'ALL_RESULTS')
INSERT INTO master.dbo.sp_helpserver VALUES
	(N'PRODSQL', N'PRODSQL', N'rpc,rpc out,use remote collation', '0   ', NULL, 0, 0),
	(N'REPORTSRV', N'reportsrv.corp.example', N'rpc,rpc out,data access,use remote collation', '1   ', NULL, 0, 0),
	(N'LEGACYDB', N'legacy.corp.example', N'data access,use remote collation', '2   ', NULL, 30, 600)
INSERT INTO master.dbo.sysservers (srvid, srvstatus, srvname, srvproduct, providername, datasource, location, providerstring, schemadate, catalog,
	srvcollation, connecttimeout, querytimeout, srvnetname, isremote, rpc, pub, sub, dist, dpub, rpcout, dataaccess, collationcompatible, system,
	useremotecollation, lazyschemavalidation, collation) VALUES
	(0, 1089, N'PRODSQL', N'SQL Server', N'SQLOLEDB', N'PRODSQL', NULL, NULL, '2008-03-02 10:00:00', NULL, NULL, 0, 0, 'PRODSQL', 1, 1, 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, NULL),
	(1, 1249, N'REPORTSRV', N'SQL Server', N'SQLNCLI', N'reportsrv.corp.example', NULL, NULL, '2008-03-02 10:00:00', N'Reporting', NULL, 0, 0, 'reportsrv.corp.example', 0, 1, 0, 0, 0, 0, 1, 1, 0, 0, 1, 0, NULL),
	(2, 1184, N'LEGACYDB', N'Oracle', N'MSDAORA', N'LEGACY', NULL, NULL, '2008-05-20 16:45:00', NULL, NULL, 30, 600, 'legacy.corp.example', 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 1, 0, NULL)
INSERT INTO master.sys.server_triggers VALUES
	(N'trg_audit_logins', 1237579447, 100, N'SERVER', 0, 'TR', N'SQL_TRIGGER', '2008-03-02 12:00:00', '2008-11-20 09:15:00', 0, 0),
	(N'trg_block_drop_db', 1253579504, 100, N'SERVER', 0, 'TR', N'SQL_TRIGGER', '2008-03-02 12:05:00', '2008-03-02 12:05:00', 0, 0)
INSERT INTO master.sys.server_trigger_events VALUES
	(1237579447, 102, N'CREATE_LOGIN', 1, 0, 0), (1237579447, 104, N'DROP_LOGIN', 1, 0, 0),
	(1253579504, 203, N'DROP_DATABASE', 1, 0, 0)
INSERT INTO master.sys.server_sql_modules VALUES
	(1237579447, N'CREATE TRIGGER trg_audit_logins ON ALL SERVER FOR CREATE_LOGIN, DROP_LOGIN
AS
BEGIN
	SET NOCOUNT ON;
	INSERT INTO master.dbo.login_audit (event_data, changed_by) VALUES (EVENTDATA(), ORIGINAL_LOGIN());
END', 1, 1, NULL),
	(1253579504, N'CREATE TRIGGER trg_block_drop_db ON ALL SERVER FOR DROP_DATABASE
AS
BEGIN
	PRINT ''Dropping databases is not allowed on PRODSQL.'';
	ROLLBACK;
END', 1, 1, 256)
GO

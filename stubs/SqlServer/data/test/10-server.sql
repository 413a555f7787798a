-- Stand-in data for SQL Server, TESTSQL: a SQL Server 2005 SP2 (9.00.3042.00) test server. Log in as sa / StandIn#1.
INSERT INTO master.dbo.SERVERPROPERTY (property, value) VALUES
	(N'ServerName', N'TESTSQL'), (N'MachineName', N'TESTSQL'), (N'ProductVersion', N'9.00.3042.00'), (N'ProductLevel', N'SP2'),
	(N'Edition', N'Developer Edition'), (N'Collation', N'SQL_Latin1_General_CP1_CI_AS'), (N'IsFullTextInstalled', 1),
	(N'IsFulltextInstalled', 1), (N'IsIntegratedSecurityOnly', 0), (N'IsClustered', 0)
INSERT INTO master.dbo.xp_msver ([Index], Name, Internal_Value, Character_Value) VALUES
	(1, N'ProductName', NULL, N'Microsoft SQL Server'),
	(2, N'ProductVersion', 589824, N'9.00.3042.00'),
	(3, N'Language', 1033, N'English (United States)'),
	(4, N'Platform', NULL, N'NT INTEL X86'),
	(5, N'Comments', NULL, N'NT INTEL X86'),
	(6, N'CompanyName', NULL, N'Microsoft Corporation'),
	(7, N'FileDescription', NULL, N'SQL Server Windows NT'),
	(8, N'FileVersion', NULL, N'2005.090.3042.00'),
	(9, N'InternalName', NULL, N'SQLSERVR'),
	(13, N'WindowsVersion', 170393861, N'5.2 (3790)'),
	(14, N'ProcessorCount', 2, N'2'),
	(19, N'PhysicalMemory', 4095, N'4095 (4293918720)')
INSERT INTO master.dbo.sp_server_info VALUES
	(1, N'DBMS_NAME', N'Microsoft SQL Server'), (2, N'DBMS_VER', N'Microsoft SQL Server 2005 - 9.00.3042'), (10, N'OWNER_TERM', N'owner'),
	(11, N'TABLE_TERM', N'table'), (12, N'MAX_OWNER_NAME_LENGTH', N'128'), (16, N'IDENTIFIER_CASE', N'MIXED'),
	(18, N'COLLATION_SEQ', N'charset=iso_1 sort_order=nocase_iso charset_num=1 sort_order_num=52'), (500, N'SYS_SPROC_VERSION', N'9.00.3042')
INSERT INTO master.dbo.xp_loginconfig VALUES
	(N'login mode', N'Mixed'), (N'default login', N'guest'), (N'default domain', N'CORP'), (N'audit level', N'all'),
	(N'set hostname', N'false'), (N'map _', N'domain separator'), (N'map $', NULL), (N'map #', N'-')
INSERT INTO master.sys.configurations VALUES
	(101, N'recovery interval (min)', 0, 0, 32767, 0, N'Maximum recovery interval in minutes', 1, 1),
	(102, N'allow updates', 0, 0, 1, 0, N'Allow updates to system tables', 1, 0),
	(103, N'user connections', 0, 0, 32767, 0, N'Number of user connections allowed', 0, 1),
	(505, N'network packet size (B)', 4096, 512, 32767, 4096, N'Network packet size', 1, 1),
	(518, N'show advanced options', 1, 0, 1, 1, N'show advanced options', 1, 0),
	(1535, N'cost threshold for parallelism', 5, 0, 32767, 5, N'cost threshold for parallelism', 1, 1),
	(1539, N'max degree of parallelism', 0, 0, 64, 0, N'maximum degree of parallelism', 1, 1),
	(1543, N'min server memory (MB)', 1024, 0, 2147483647, 1024, N'Minimum size of server memory (MB)', 1, 1),
	(1544, N'max server memory (MB)', 2048, 16, 2147483647, 2048, N'Maximum size of server memory (MB)', 1, 1),
	(1562, N'clr enabled', 1, 0, 1, 1, N'CLR user code execution enabled in the server', 1, 0),
	(16384, N'Agent XPs', 1, 0, 1, 1, N'Enable or disable Agent XPs', 1, 1),
	(16386, N'Database Mail XPs', 1, 0, 1, 1, N'Enable or disable Database Mail XPs', 1, 1),
	(16390, N'xp_cmdshell', 1, 0, 1, 1, N'Enable or disable command shell', 1, 1)
INSERT INTO master.sys.assemblies VALUES
	(N'Microsoft.SqlServer.Types', 4, 1, N'microsoft.sqlserver.types, version=9.0.242.0, culture=neutral, publickeytoken=89845dcd8080cc91, processorarchitecture=msil', 3, N'UNSAFE_ACCESS', 1, '2005-10-14 01:54:05.423', '2005-10-14 01:54:05.423'),
	(N'Corp.Audit', 1, 65536, N'corp.audit, version=1.0.0.0, culture=neutral, publickeytoken=null, processorarchitecture=msil', 1, N'SAFE_ACCESS', 1, '2008-03-02 10:12:00', '2008-03-02 10:12:00')
INSERT INTO master.dbo.sp_helpdb VALUES
	(N'master', N'     5.25 MB', N'sa', 1, N'Apr  8 2003', N'Status=ONLINE, Updateability=READ_WRITE, UserAccess=MULTI_USER, Recovery=SIMPLE, Version=611, Collation=SQL_Latin1_General_CP1_CI_AS, SQLSortOrder=52, IsAutoCreateStatistics, IsAutoUpdateStatistics', 90),
	(N'model', N'     3.19 MB', N'sa', 3, N'Apr  8 2003', N'Status=ONLINE, Updateability=READ_WRITE, UserAccess=MULTI_USER, Recovery=FULL, Version=611, Collation=SQL_Latin1_General_CP1_CI_AS, SQLSortOrder=52, IsAutoCreateStatistics, IsAutoUpdateStatistics', 90),
	(N'msdb', N'    12.44 MB', N'sa', 4, N'Oct 14 2005', N'Status=ONLINE, Updateability=READ_WRITE, UserAccess=MULTI_USER, Recovery=SIMPLE, Version=611, Collation=SQL_Latin1_General_CP1_CI_AS, SQLSortOrder=52, IsAutoCreateStatistics, IsAutoUpdateStatistics, IsFullTextEnabled', 90),
	(N'tempdb', N'     8.75 MB', N'sa', 2, N'Mar 11 2009', N'Status=ONLINE, Updateability=READ_WRITE, UserAccess=MULTI_USER, Recovery=SIMPLE, Version=611, Collation=SQL_Latin1_General_CP1_CI_AS, SQLSortOrder=52, IsAutoCreateStatistics, IsAutoUpdateStatistics', 90),
	(N'Orders', N'  2048.00 MB', N'CORP\dba_team', 5, N'Mar  2 2008', N'Status=ONLINE, Updateability=READ_WRITE, UserAccess=MULTI_USER, Recovery=SIMPLE, Version=611, Collation=SQL_Latin1_General_CP1_CI_AS, SQLSortOrder=52, IsAutoCreateStatistics, IsAutoUpdateStatistics, IsFullTextEnabled', 90),
	(N'Reporting', N'   512.00 MB', N'sa', 6, N'Mar  2 2008', N'Status=ONLINE, Updateability=READ_WRITE, UserAccess=MULTI_USER, Recovery=SIMPLE, Version=611, Collation=SQL_Latin1_General_CP1_CI_AS, SQLSortOrder=52, IsAutoCreateStatistics, IsAutoUpdateStatistics', 90),
	(N'OrdersTest', N'   256.00 MB', N'test_runner', 7, N'Feb 20 2009', N'Status=ONLINE, Updateability=READ_WRITE, UserAccess=MULTI_USER, Recovery=SIMPLE, Version=611, Collation=Latin1_General_CS_AS, IsAutoCreateStatistics, IsAutoUpdateStatistics, IsAutoShrink', 90)
GO

-- Stand-in for SQL Server's catalog: the tables the program reads, under their SQL Server names.
-- The stand-in runs it at start, then every *.sql file of the data set's folder in file-name
-- order, batch by batch (batches end with a GO line). Conventions:
--   * A procedure's result set is the table of the same name (master.dbo.xp_msver,
--     msdb.dbo.sp_help_job …). A call is answered with the table's rows, filtered by each
--     parameter that names one of its columns (@job_id filters job_id; NULL or missing: no filter).
--     Extra columns used only as filters: sp_help_category.class, sp_help_jobstep.job_id,
--     sp_help_jobschedule.job_id, sp_help_notification.name (the alert).
--   * SERVERPROPERTY(p), FULLTEXTSERVICEPROPERTY(p) and @@SERVERNAME read master.dbo.SERVERPROPERTY.
--   * IS_SRVROLEMEMBER reads master.dbo.sp_helpsrvrolemember.
--   * Logins are checked against master.sys.sql_logins.password_hash (SQL Server's salted hash).
--     Both example servers have the SQL login sa with the password StandIn#1.
--   * Server-scope catalog views (sys.server_triggers …) live in master.sys; msdb.sys.x and
--     unqualified sys.x fall back to master.sys.x.

CREATE TABLE master.dbo.SERVERPROPERTY (property nvarchar(128) NOT NULL, value sql_variant NULL)
CREATE TABLE master.dbo.xp_msver ([Index] int, Name sysname, Internal_Value int NULL, Character_Value nvarchar(255) NULL)
CREATE TABLE master.dbo.sp_datatype_info (TYPE_NAME sysname, DATA_TYPE smallint, [PRECISION] int, LITERAL_PREFIX varchar(32), LITERAL_SUFFIX varchar(32),
	CREATE_PARAMS varchar(32), NULLABLE smallint, CASE_SENSITIVE smallint, SEARCHABLE smallint, UNSIGNED_ATTRIBUTE smallint, MONEY smallint,
	AUTO_INCREMENT smallint, LOCAL_TYPE_NAME sysname, MINIMUM_SCALE smallint, MAXIMUM_SCALE smallint, SQL_DATA_TYPE smallint,
	SQL_DATETIME_SUB smallint, NUM_PREC_RADIX int, INTERVAL_PRECISION smallint, USERTYPE smallint)
CREATE TABLE master.dbo.sp_server_info (attribute_id int, attribute_name varchar(60), attribute_value varchar(255))
CREATE TABLE master.dbo.xp_loginconfig (name sysname, config_value sysname NULL)
CREATE TABLE master.dbo.sp_helplanguage (langid smallint, dateformat nchar(3), datefirst tinyint, upgrade int, name sysname, alias sysname,
	months nvarchar(372), shortmonths nvarchar(132), days nvarchar(217), lcid int, msglangid smallint)
CREATE TABLE master.dbo.syslanguages (langid smallint, dateformat nchar(3), datefirst tinyint, upgrade int, name sysname, alias sysname,
	months nvarchar(372), shortmonths nvarchar(132), days nvarchar(217), lcid int, msglangid smallint)
CREATE TABLE master.sys.configurations (configuration_id int, name nvarchar(35), value int, minimum int, maximum int, value_in_use int,
	description nvarchar(255), is_dynamic bit, is_advanced bit)
CREATE TABLE master.sys.assemblies (name sysname, principal_id int, assembly_id int, clr_name nvarchar(4000), permission_set tinyint,
	permission_set_desc nvarchar(60), is_visible bit, create_date datetime, modify_date datetime)
CREATE TABLE master.sys.assembly_references (assembly_id int, referenced_assembly_id int)
CREATE TABLE master.dbo.sp_helpdb (name sysname, db_size nvarchar(13), owner sysname NULL, dbid smallint, created nvarchar(11), status nvarchar(600),
	compatibility_level tinyint)
GO

-- Security
CREATE TABLE master.dbo.syslogins (sid varbinary(85), status smallint, createdate datetime, updatedate datetime, name sysname, dbname sysname,
	password sysname NULL, language sysname, denylogin int, hasaccess int, isntname int, isntgroup int, isntuser int, sysadmin int,
	securityadmin int, serveradmin int, setupadmin int, processadmin int, diskadmin int, dbcreator int, bulkadmin int, loginname sysname)
CREATE TABLE master.sys.sql_logins (name sysname, principal_id int, sid varbinary(85), type char(1), type_desc nvarchar(60), is_disabled bit,
	create_date datetime, modify_date datetime, default_database_name sysname, default_language_name sysname, credential_id int NULL,
	is_policy_checked bit, is_expiration_checked bit, password_hash varbinary(256) NULL)
CREATE TABLE master.dbo.sp_helpsrvrole (ServerRole sysname, Description nvarchar(70))
CREATE TABLE master.dbo.sp_helpsrvrolemember (ServerRole sysname, MemberName sysname, MemberSID varbinary(85))
CREATE TABLE master.sys.server_principals (name sysname, principal_id int, sid varbinary(85), type char(1), type_desc nvarchar(60), is_disabled bit,
	create_date datetime, modify_date datetime, default_database_name sysname NULL, default_language_name sysname NULL, credential_id int NULL)
CREATE TABLE master.sys.credentials (credential_id int, name sysname, credential_identity nvarchar(4000), create_date datetime, modify_date datetime)
CREATE TABLE master.sys.certificates (name sysname, certificate_id int, principal_id int, pvt_key_encryption_type char(2),
	pvt_key_encryption_type_desc nvarchar(60), is_active_for_begin_dialog bit, issuer_name nvarchar(442), cert_serial_number nvarchar(64),
	sid varbinary(85), subject nvarchar(4000), expiry_date datetime, start_date datetime, thumbprint varbinary(32))
GO

-- Endpoints
CREATE TABLE master.sys.endpoints (name sysname, endpoint_id int, principal_id int NULL, protocol tinyint, protocol_desc nvarchar(60), type tinyint,
	type_desc nvarchar(60), state tinyint, state_desc nvarchar(60), is_admin_endpoint bit)
CREATE TABLE master.sys.tcp_endpoints (name sysname, endpoint_id int, port int, is_dynamic_port bit, ip_address varchar(45) NULL)
CREATE TABLE master.sys.http_endpoints (name sysname, endpoint_id int, site nvarchar(128), url_path nvarchar(4000), is_clear_port_enabled bit,
	clear_port int, is_ssl_port_enabled bit, ssl_port int, is_anonymous_enabled bit, is_basic_auth_enabled bit, is_digest_auth_enabled bit,
	is_kerberos_auth_enabled bit, is_ntlm_auth_enabled bit, is_integrated_auth_enabled bit, authorization_realm nvarchar(128) NULL,
	default_logon_domain nvarchar(128) NULL, is_compression_enabled bit)
CREATE TABLE master.sys.via_endpoints (name sysname, endpoint_id int, discriminator nvarchar(128))
CREATE TABLE master.sys.soap_endpoints (name sysname, endpoint_id int, is_sql_language_enabled bit, wsdl_generator_procedure nvarchar(776) NULL,
	default_database sysname, default_namespace nvarchar(384), default_result_schema tinyint, default_result_schema_desc nvarchar(60),
	is_xml_charset_enforced bit, is_session_enabled bit, session_timeout int, login_type nvarchar(60), header_limit int)
CREATE TABLE master.sys.endpoint_webmethods (endpoint_id int, namespace nvarchar(384), method_alias nvarchar(64), object_name nvarchar(776),
	result_schema tinyint, result_schema_desc nvarchar(60), result_format tinyint, result_format_desc nvarchar(60))
CREATE TABLE master.sys.service_broker_endpoints (name sysname, endpoint_id int, is_message_forwarding_enabled bit, message_forwarding_size int,
	connection_auth tinyint, connection_auth_desc nvarchar(60), certificate_id int, encryption_algorithm tinyint, encryption_algorithm_desc nvarchar(60))
CREATE TABLE master.sys.database_mirroring_endpoints (name sysname, endpoint_id int, role tinyint, role_desc nvarchar(60), is_encryption_enabled bit,
	connection_auth tinyint, connection_auth_desc nvarchar(60), certificate_id int, encryption_algorithm tinyint, encryption_algorithm_desc nvarchar(60))
GO

-- Linked servers and server triggers
CREATE TABLE master.dbo.sp_helpserver (name sysname, network_name sysname NULL, status varchar(70), id char(4), collation_name sysname NULL,
	connect_timeout int, query_timeout int)
CREATE TABLE master.dbo.sysservers (srvid smallint, srvstatus smallint, srvname sysname, srvproduct sysname, providername nvarchar(128),
	datasource nvarchar(4000) NULL, location nvarchar(4000) NULL, providerstring nvarchar(4000) NULL, schemadate datetime, catalog sysname NULL,
	srvcollation sysname NULL, connecttimeout int, querytimeout int, srvnetname char(30), isremote bit, rpc bit, pub bit, sub bit, dist bit,
	dpub bit, rpcout bit, dataaccess bit, collationcompatible bit, system bit, useremotecollation bit, lazyschemavalidation bit, collation sysname NULL)
CREATE TABLE master.sys.server_triggers (name sysname, object_id int, parent_class tinyint, parent_class_desc nvarchar(60), parent_id int,
	type char(2), type_desc nvarchar(60), create_date datetime, modify_date datetime, is_ms_shipped bit, is_disabled bit)
CREATE TABLE master.sys.server_trigger_events (object_id int, type int, type_desc nvarchar(60), is_trigger_event bit, is_first bit, is_last bit)
CREATE TABLE master.sys.server_sql_modules (object_id int, definition nvarchar(max), uses_ansi_nulls bit, uses_quoted_identifier bit,
	execute_as_principal_id int NULL)
CREATE TABLE master.sys.server_assembly_modules (object_id int, assembly_id int, assembly_class sysname, assembly_method sysname,
	execute_as_principal_id int NULL)
CREATE TABLE msdb.sys.database_principals (name sysname, principal_id int, type char(1), type_desc nvarchar(60), default_schema_name sysname NULL,
	create_date datetime, modify_date datetime, owning_principal_id int NULL, sid varbinary(85) NULL, is_fixed_role bit)
GO

-- Database Mail and SQL Server Agent
CREATE TABLE msdb.dbo.sysmail_help_configure_sp (paramname nvarchar(256), paramvalue nvarchar(256), description nvarchar(256))
CREATE TABLE msdb.dbo.sysmail_help_account_sp (account_id int, name sysname, description nvarchar(256) NULL, email_address nvarchar(128),
	display_name nvarchar(128) NULL, replyto_address nvarchar(128) NULL, servertype sysname, servername sysname, port int, username nvarchar(128) NULL,
	use_default_credentials bit, enable_ssl bit)
CREATE TABLE msdb.dbo.sysmail_help_profile_sp (profile_id int, name sysname, description nvarchar(256) NULL)
CREATE TABLE msdb.dbo.sysmail_help_profileaccount_sp (profile_id int, profile_name sysname, account_id int, account_name sysname, sequence_number int)
CREATE TABLE msdb.dbo.sysmail_help_principalprofile_sp (principal_id int, principal_name sysname, profile_id int, profile_name sysname, is_default bit)
CREATE TABLE msdb.dbo.sp_get_sqlagent_properties (auto_start int, msx_server_name sysname NULL, sqlagent_type int, startup_account nvarchar(100),
	sqlserver_restart int, jobhistory_max_rows int, jobhistory_max_rows_per_job int, errorlog_file nvarchar(255), errorlogging_level int,
	error_recipient nvarchar(30) NULL, monitor_autostart int, local_host_server sysname NULL, job_shutdown_timeout int, cmdexec_account varbinary(64) NULL,
	regular_connections int, host_login_name sysname NULL, host_login_password varbinary(512) NULL, login_timeout int, idle_cpu_percent int,
	idle_cpu_duration int, oem_errorlog int, sysadmin_only int NULL, email_profile nvarchar(64) NULL, email_save_in_sent_folder int,
	cpu_poller_enabled int)
CREATE TABLE master.dbo.sp_MSgetalertinfo (AlertFailSafeOperator nvarchar(255) NULL, AlertNotificationMethod int NULL, AlertForwardingServer nvarchar(255) NULL,
	AlertForwardingSeverity int, AlertPagerToTemplate nvarchar(255) NULL, AlertPagerCCTemplate nvarchar(255) NULL, AlertPagerSubjectTemplate nvarchar(255) NULL,
	AlertPagerSendSubjectOnly int, AlertForwardAlways int)
CREATE TABLE master.dbo.sysmessages (error int, severity tinyint, dlevel smallint, description nvarchar(255), msglangid smallint)
CREATE TABLE msdb.dbo.sp_help_category (category_id int, category_type tinyint, name sysname, class nvarchar(8))
CREATE TABLE msdb.dbo.sp_help_proxy (proxy_id int, name sysname, credential_identity sysname, enabled tinyint, description nvarchar(1024) NULL,
	user_sid varbinary(85) NULL, credential_id int, credential_identity_exists int)
CREATE TABLE msdb.dbo.sp_enum_sqlagent_subsystems (subsystem nvarchar(40), description nvarchar(512), subsystem_dll nvarchar(255), agent_exe nvarchar(255) NULL,
	start_entry_point nvarchar(30), event_entry_point nvarchar(30), stop_entry_point nvarchar(30), max_worker_threads int, subsystem_id int)
CREATE TABLE msdb.dbo.sysproxysubsystem (subsystem_id int, proxy_id int)
CREATE TABLE msdb.dbo.sysproxylogin (proxy_id int, sid varbinary(85), flags int)
CREATE TABLE msdb.dbo.sp_help_operator (id int, name sysname, enabled tinyint, email_address nvarchar(100) NULL, last_email_date int, last_email_time int,
	pager_address nvarchar(100) NULL, last_pager_date int, last_pager_time int, weekday_pager_start_time int, weekday_pager_end_time int,
	saturday_pager_start_time int, saturday_pager_end_time int, sunday_pager_start_time int, sunday_pager_end_time int, pager_days tinyint,
	netsend_address nvarchar(100) NULL, last_netsend_date int, last_netsend_time int, category_name sysname)
GO

-- Schedules, jobs and alerts
CREATE TABLE msdb.dbo.sp_help_schedule (schedule_id int, schedule_uid uniqueidentifier, schedule_name sysname, enabled int, freq_type int,
	freq_interval int, freq_subday_type int, freq_subday_interval int, freq_relative_interval int, freq_recurrence_factor int,
	active_start_date int, active_end_date int, active_start_time int, active_end_time int, date_created datetime,
	schedule_description nvarchar(4000), job_count int)
CREATE TABLE msdb.dbo.sp_help_job (job_id uniqueidentifier, originating_server nvarchar(30), name sysname, enabled tinyint, description nvarchar(512),
	start_step_id int, category sysname, owner sysname, notify_level_eventlog int, notify_level_email int, notify_level_netsend int,
	notify_level_page int, notify_email_operator sysname, notify_netsend_operator sysname, notify_page_operator sysname, delete_level int,
	date_created datetime, date_modified datetime, version_number int, last_run_date int, last_run_time int, last_run_outcome int,
	next_run_date int, next_run_time int, next_run_schedule_id int, current_execution_status int, current_execution_step sysname,
	current_retry_attempt int, has_step int, has_schedule int, has_target int, type int)
CREATE TABLE msdb.dbo.sp_help_jobstep (job_id uniqueidentifier, step_id int, step_name sysname, subsystem nvarchar(40), command nvarchar(max), flags int,
	cmdexec_success_code int, on_success_action tinyint, on_success_step_id int, on_fail_action tinyint, on_fail_step_id int, server sysname NULL,
	database_name sysname NULL, database_user_name sysname NULL, retry_attempts int, retry_interval int, os_run_priority int,
	output_file_name nvarchar(200) NULL, last_run_outcome int, last_run_duration int, last_run_retries int, last_run_date int, last_run_time int,
	proxy_id int NULL)
CREATE TABLE msdb.dbo.sp_help_jobschedule (job_id uniqueidentifier, schedule_id int, schedule_name sysname, enabled int, freq_type int, freq_interval int,
	freq_subday_type int, freq_subday_interval int, freq_relative_interval int, freq_recurrence_factor int, active_start_date int,
	active_end_date int, active_start_time int, active_end_time int, date_created datetime, schedule_description nvarchar(4000),
	next_run_date int, next_run_time int, schedule_uid uniqueidentifier, job_count int)
CREATE TABLE msdb.dbo.sp_help_alert (id int, name sysname, event_source nvarchar(100), event_category_id int NULL, event_id int NULL, message_id int,
	severity int, enabled tinyint, delay_between_responses int, last_occurrence_date int, last_occurrence_time int, last_response_date int,
	last_response_time int, notification_message nvarchar(512) NULL, include_event_description tinyint, database_name sysname NULL,
	event_description_keyword nvarchar(100) NULL, occurrence_count int, count_reset_date int, count_reset_time int, job_id uniqueidentifier,
	job_name sysname NULL, has_notification int, flags int, performance_condition nvarchar(512) NULL, category_name sysname, type int)
CREATE TABLE msdb.dbo.sp_help_notification (name sysname, operator_id int, operator_name sysname, use_email int, use_pager int, use_netsend int,
	has_email int, has_pager int, has_netsend int)
GO

-- Local DTS packages (SQL Server 2000's msdb table; rows come from 50-dts.sql)
CREATE TABLE msdb.dbo.sysdtspackages (name sysname, id uniqueidentifier, versionid uniqueidentifier, description nvarchar(1024) NULL,
	categoryid uniqueidentifier, createdate datetime NULL, owner sysname, packagedata image NULL, owner_sid varbinary(85) NULL, packagetype int)
GO

-- Fixed data, the same on every SQL Server 2005
INSERT INTO master.dbo.sp_datatype_info (TYPE_NAME, DATA_TYPE, [PRECISION], LITERAL_PREFIX, LITERAL_SUFFIX, CREATE_PARAMS, NULLABLE, CASE_SENSITIVE,
	SEARCHABLE, UNSIGNED_ATTRIBUTE, MONEY, AUTO_INCREMENT, LOCAL_TYPE_NAME, MINIMUM_SCALE, MAXIMUM_SCALE, SQL_DATA_TYPE, SQL_DATETIME_SUB,
	NUM_PREC_RADIX, INTERVAL_PRECISION, USERTYPE) VALUES
	(N'sysname', -9, 128, N'N''', N'''', NULL, 0, 0, 3, NULL, 0, NULL, N'sysname', NULL, NULL, -9, NULL, NULL, NULL, 18),
	(N'nvarchar', -9, 4000, N'N''', N'''', N'max length', 1, 0, 3, NULL, 0, NULL, N'nvarchar', NULL, NULL, -9, NULL, NULL, NULL, 0),
	(N'int', 4, 10, NULL, NULL, NULL, 1, 0, 2, 0, 0, 0, N'int', 0, 0, 4, NULL, 10, NULL, 7),
	(N'bit', -7, 1, NULL, NULL, NULL, 1, 0, 2, NULL, 0, NULL, N'bit', 0, 0, -7, NULL, NULL, NULL, 16),
	(N'datetime', 11, 23, N'''', N'''', NULL, 1, 0, 3, NULL, 0, NULL, N'datetime', 3, 3, 9, 3, NULL, NULL, 12),
	(N'varbinary', -3, 8000, N'0x', NULL, N'max length', 1, 0, 2, NULL, 0, NULL, N'varbinary', NULL, NULL, -3, NULL, NULL, NULL, 4)
INSERT INTO master.dbo.sp_helpsrvrole VALUES
	(N'sysadmin', N'System Administrators'), (N'securityadmin', N'Security Administrators'), (N'serveradmin', N'Server Administrators'),
	(N'setupadmin', N'Setup Administrators'), (N'processadmin', N'Process Administrators'), (N'diskadmin', N'Disk Administrators'),
	(N'dbcreator', N'Database Creators'), (N'bulkadmin', N'Bulk Insert Administrators')
INSERT INTO master.dbo.sp_helplanguage VALUES
	(0, N'mdy', 7, 0, N'us_english', N'English', N'January,February,March,April,May,June,July,August,September,October,November,December',
		N'Jan,Feb,Mar,Apr,May,Jun,Jul,Aug,Sep,Oct,Nov,Dec', N'Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday', 1033, 1033),
	(1, N'dmy', 1, 0, N'Deutsch', N'German', N'Januar,Februar,März,April,Mai,Juni,Juli,August,September,Oktober,November,Dezember',
		N'Jan,Feb,Mär,Apr,Mai,Jun,Jul,Aug,Sep,Okt,Nov,Dez', N'Montag,Dienstag,Mittwoch,Donnerstag,Freitag,Samstag,Sonntag', 1031, 1031),
	(2, N'dmy', 1, 0, N'Français', N'French', N'janvier,février,mars,avril,mai,juin,juillet,août,septembre,octobre,novembre,décembre',
		N'janv,févr,mars,avr,mai,juin,juil,août,sept,oct,nov,déc', N'lundi,mardi,mercredi,jeudi,vendredi,samedi,dimanche', 1036, 1036)
INSERT INTO master.dbo.syslanguages SELECT * FROM master.dbo.sp_helplanguage
INSERT INTO msdb.dbo.sp_enum_sqlagent_subsystems VALUES
	(N'TSQL', N'Transact-SQL Subsystem', N'[Internal]', NULL, N'[Internal]', N'[Internal]', N'[Internal]', 20, 1),
	(N'ActiveScripting', N'SQL Server ActiveX Scripting Subsystem', N'SQLATXSS90.DLL', NULL, N'ActiveScriptStart', N'ActiveScriptEvent', N'ActiveScriptStop', 10, 2),
	(N'CmdExec', N'SQL Server CmdExec Subsystem', N'SQLCMDSS90.DLL', NULL, N'CmdExecStart', N'CmdEvent', N'CmdExecStop', 10, 3),
	(N'Snapshot', N'Replication Snapshot Subsystem', N'SQLREPSS90.DLL', N'SNAPSHOT.EXE', N'ReplStart', N'ReplEvent', N'ReplStop', 100, 4),
	(N'LogReader', N'Replication Transaction-Log Reader Subsystem', N'SQLREPSS90.DLL', N'logread.exe', N'ReplStart', N'ReplEvent', N'ReplStop', 25, 5),
	(N'ANALYSISQUERY', N'Analysis query subsystem', N'SQLOLAPSS90.DLL', NULL, N'OlapStart', N'OlapQueryEvent', N'OlapStop', 100, 10),
	(N'SSIS', N'SQL Server Integration Services Subsystem', N'SSISSS90.DLL', N'DTExec.exe', N'DtsStart', N'DtsEvent', N'DtsStop', 100, 12)
INSERT INTO master.sys.endpoints VALUES
	(N'TSQL Local Machine', 1, 1, 4, N'SHARED_MEMORY', 2, N'TSQL', 0, N'STARTED', 0),
	(N'TSQL Named Pipes', 2, 1, 3, N'NAMED_PIPES', 2, N'TSQL', 0, N'STARTED', 0),
	(N'TSQL Default TCP', 3, 1, 2, N'TCP', 2, N'TSQL', 0, N'STARTED', 0),
	(N'TSQL Default VIA', 4, 1, 5, N'VIA', 2, N'TSQL', 0, N'STARTED', 0),
	(N'Dedicated Admin Connection', 5, 1, 2, N'TCP', 2, N'TSQL', 0, N'STARTED', 1)
INSERT INTO master.sys.tcp_endpoints VALUES (N'TSQL Default TCP', 3, 0, 1, NULL), (N'Dedicated Admin Connection', 5, 0, 1, NULL)
INSERT INTO master.sys.via_endpoints VALUES (N'TSQL Default VIA', 4, N'0:1433')
GO

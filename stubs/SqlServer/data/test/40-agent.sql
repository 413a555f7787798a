-- Stand-in data for SQL Server, TESTSQL: Database Mail, SQL Server Agent, messages, categories, proxies, operators, schedules, jobs, alerts
INSERT INTO msdb.dbo.sysmail_help_configure_sp VALUES
	(N'AccountRetryAttempts', N'1', N'Number of retry attempts for a mail server'),
	(N'AccountRetryDelay', N'60', N'Delay between each retry attempt to mail server'),
	(N'DatabaseMailExeMinimumLifeTime', N'600', N'Minimum process lifetime in seconds'),
	(N'DefaultAttachmentEncoding', N'MIME', N'Default attachment encoding'),
	(N'LoggingLevel', N'3', N'Database Mail logging level: normal - 1, extended - 2 (default), verbose - 3'),
	(N'MaxFileSize', N'1000000', N'Default maximum file size'),
	(N'ProhibitedExtensions', N'exe,dll,vbs,js', N'Extensions not allowed in outgoing mails')
INSERT INTO msdb.dbo.sysmail_help_account_sp VALUES
	(1, N'DBA Mail', N'Mail sent by the DBA team', N'dba@corp.example', N'TESTSQL', N'noreply@corp.example', N'SMTP', N'smtp.corp.example', 25, NULL, 1, 0),
	(2, N'Alerts Mail', NULL, N'alerts@corp.example', N'TESTSQL alerts', NULL, N'SMTP', N'smtp.corp.example', 587, N'alerts', 0, 1)
INSERT INTO msdb.dbo.sysmail_help_profile_sp VALUES (1, N'DBA Profile', N'Default profile'), (2, N'Alerts Profile', N'Used by SQL Server Agent')
INSERT INTO msdb.dbo.sysmail_help_profileaccount_sp VALUES
	(1, N'DBA Profile', 1, N'DBA Mail', 1), (2, N'Alerts Profile', 2, N'Alerts Mail', 1), (2, N'Alerts Profile', 1, N'DBA Mail', 2)
INSERT INTO msdb.dbo.sysmail_help_principalprofile_sp VALUES (0, N'guest', 1, N'DBA Profile', 1)
INSERT INTO msdb.dbo.sp_get_sqlagent_properties VALUES
	(1, NULL, 1, N'CORP\sqlagent_test', 1, 1000, 100, N'D:\MSSQL.1\MSSQL\LOG\SQLAGENT.OUT', 3, NULL, 1, NULL, 15, NULL, 0, NULL, NULL, 30, 10, 600, 0, NULL,
		N'Alerts Profile', 1, 0)
INSERT INTO master.dbo.sp_MSgetalertinfo VALUES (N'Night Operator', 1, NULL, 18, N'', N'', N'', 0, 0)
INSERT INTO master.dbo.sysmessages VALUES
	(50001, 16, 128, N'Order %d could not be shipped: %s.', 1033),
	(50002, 10, 0, N'Nightly load finished after %d seconds.', 1033),
	(50010, 16, 0, N'Customer %s is locked.', 1033),
	(50020, 10, 0, N'Test data reset for %s.', 1033)
INSERT INTO msdb.dbo.sp_help_category VALUES
	(0, 1, N'[Uncategorized (Local)]', N'JOB'), (3, 1, N'Database Maintenance', N'JOB'), (100, 1, N'Nightly Loads', N'JOB'),
	(101, 1, N'Reports', N'JOB'), (104, 1, N'Test Jobs', N'JOB'), (98, 3, N'[Uncategorized]', N'OPERATOR'), (102, 3, N'On Call', N'OPERATOR'),
	(99, 3, N'[Uncategorized]', N'ALERT'), (103, 3, N'Severity Alerts', N'ALERT')
INSERT INTO msdb.dbo.sp_help_proxy VALUES
	(2, N'ReportProxy', N'CORP\report_test', 1, NULL, NULL, 65537, 1),
	(3, N'TestProxy', N'CORP\test_svc', 1, N'Runs test data jobs', NULL, 65538, 1)
INSERT INTO msdb.dbo.sysproxysubsystem VALUES (12, 2), (3, 2), (3, 3), (2, 3)
INSERT INTO msdb.dbo.sysproxylogin VALUES
	(3, 0x9E1C3A5B7D0F2E4C6A8B0D1F3E5C7A9B, 0),
	(2, 0x5A6F0B7E2C4D4A1F9E3B7C2D1A0F8E61, 0),
	(2, 0x0105000000000009030000001A2B3C4D, 2)
INSERT INTO msdb.sys.database_principals VALUES
	(N'SQLAgentOperatorRole', 10, 'R', N'DATABASE_ROLE', NULL, '2005-10-14 01:36:00', '2005-10-14 01:36:00', 1, 0x0105000000000009030000001A2B3C4D, 0)
INSERT INTO msdb.dbo.sp_help_operator VALUES
	(1, N'DBA On Call', 1, N'dba@corp.example', 0, 0, N'dba-pager@corp.example', 0, 0, 80000, 180000, 90000, 170000, 0, 0, 62, NULL, 0, 0, N'On Call'),
	(2, N'Night Operator', 1, N'night@corp.example', 0, 0, N'night-pager@corp.example', 0, 0, 180000, 235959, 0, 235959, 0, 235959, 127, N'OPS01', 0, 0, N'[Uncategorized]'),
	(4, N'Test Team', 1, N'test@corp.example', 0, 0, NULL, 0, 0, 90000, 180000, 0, 0, 0, 0, 62, NULL, 0, 0, N'[Uncategorized]')
INSERT INTO msdb.dbo.sp_help_schedule VALUES
	(1, '6A1F8C20-3B4D-4E5F-8A9B-0C1D2E3F4A5B', N'Nightly 1 AM', 1, 4, 1, 1, 0, 0, 0, 20080302, 99991231, 10000, 235959, '2008-03-02 13:00:00', N'Occurs every day at 1:00:00 AM.', 1),
	(2, '7B2A9D31-4C5E-4F60-9BAC-1D2E3F405B6C', N'Every 15 minutes', 1, 4, 1, 4, 30, 0, 0, 20080302, 99991231, 0, 235959, '2008-03-02 13:05:00', N'Occurs every day every 30 minute(s) between 12:00:00 AM and 11:59:59 PM.', 1),
	(4, '9D4CBF53-6E70-4182-BDCE-3F4051627D8E', N'Hourly', 1, 4, 1, 8, 1, 0, 0, 20090220, 99991231, 0, 235959, '2009-02-20 13:00:00', N'Occurs every day every 1 hour(s) between 12:00:00 AM and 11:59:59 PM.', 1)
INSERT INTO msdb.dbo.sp_help_job (job_id, originating_server, name, enabled, description, start_step_id, category, owner, notify_level_eventlog,
	notify_level_email, notify_level_netsend, notify_level_page, notify_email_operator, notify_netsend_operator, notify_page_operator,
	delete_level, date_created, date_modified, version_number, last_run_date, last_run_time, last_run_outcome, next_run_date, next_run_time,
	next_run_schedule_id, current_execution_status, current_execution_step, current_retry_attempt, has_step, has_schedule, has_target, type) VALUES
	('1D6A2E4B-0001-4C3D-9E8F-7A6B5C4D3E2F', N'TESTSQL', N'Nightly Orders Load', 1, N'Loads the day''s orders into Reporting.', 1, N'Nightly Loads', N'sa',
		2, 2, 0, 0, N'DBA On Call', N'(unknown)', N'(unknown)', 0, '2008-03-02 13:20:00', '2009-02-11 17:45:00', 12, 20090309, 10000, 1, 20090310, 10000, 1,
		4, N'0 (unknown)', 0, 2, 1, 1, 1),
	('1D6A2E4B-0003-4C3D-9E8F-7A6B5C4D3E2F', N'TESTSQL', N'Refresh Report Cache', 1, N'', 1, N'Reports', N'CORP\dba_team',
		2, 0, 0, 0, N'(unknown)', N'(unknown)', N'(unknown)', 0, '2008-04-10 08:00:00', '2008-04-10 08:00:00', 1, 20090310, 81500, 1, 20090310, 83000, 2,
		4, N'0 (unknown)', 0, 1, 1, 1, 1),
	('1D6A2E4B-0004-4C3D-9E8F-7A6B5C4D3E2F', N'TESTSQL', N'Purge Audit Log', 1, N'Deletes audit rows older than 90 days.', 1, N'Database Maintenance', N'sa',
		2, 0, 0, 0, N'(unknown)', N'(unknown)', N'(unknown)', 0, '2008-06-01 09:00:00', '2008-06-01 09:00:00', 1, 0, 0, 5, 0, 0, 0,
		4, N'0 (unknown)', 0, 1, 0, 1, 1),
	('2E7B3F5C-0005-4D4E-AF90-8B7C6D5E4F30', N'TESTSQL', N'Test Data Reset', 1, N'Rebuilds OrdersTest from scripts.', 1, N'Test Jobs', N'test_runner',
		2, 1, 0, 0, N'Test Team', N'(unknown)', N'(unknown)', 0, '2009-02-20 14:00:00', '2009-02-20 14:00:00', 1, 20090310, 70000, 1, 20090310, 80000, 4,
		4, N'0 (unknown)', 0, 1, 1, 1, 1)
INSERT INTO msdb.dbo.sp_help_jobstep VALUES
	('1D6A2E4B-0001-4C3D-9E8F-7A6B5C4D3E2F', 1, N'Load orders', N'TSQL', N'EXEC Reporting.dbo.LoadOrders @days = 7, @verbose = 1;', 0, 0, 3, 0, 2, 0, NULL, N'Reporting', NULL, 2, 5, 0, NULL, 1, 312, 0, 20090309, 10000, NULL),
	('1D6A2E4B-0001-4C3D-9E8F-7A6B5C4D3E2F', 2, N'Rebuild indexes', N'TSQL', N'ALTER INDEX ALL ON Reporting.dbo.OrderFacts REBUILD WITH (ONLINE = ON);', 0, 0, 1, 0, 2, 0, NULL, N'Reporting', NULL, 0, 0, 0, NULL, 1, 95, 0, 20090309, 10512, NULL),
	('2E7B3F5C-0005-4D4E-AF90-8B7C6D5E4F30', 1, N'Reset', N'CmdExec', N'sqlcmd -E -S TESTSQL -d OrdersTest -i D:\Scripts\reset_test_data.sql', 0, 0, 1, 0, 2, 0, NULL, NULL, NULL, 0, 0, 0, NULL, 1, 40, 0, 20090310, 70000, 3),
	('1D6A2E4B-0003-4C3D-9E8F-7A6B5C4D3E2F', 1, N'Refresh', N'TSQL', N'EXEC Reporting.dbo.RefreshCache;', 0, 0, 1, 0, 2, 0, NULL, N'Reporting', NULL, 0, 0, 0, NULL, 1, 12, 0, 20090310, 81500, NULL),
	('1D6A2E4B-0004-4C3D-9E8F-7A6B5C4D3E2F', 1, N'Purge', N'TSQL', N'DELETE FROM master.dbo.login_audit WHERE event_time < DATEADD(day, -90, GETDATE());', 0, 0, 1, 0, 2, 0, NULL, N'master', NULL, 0, 0, 0, NULL, 5, 0, 0, 0, 0, NULL)
INSERT INTO msdb.dbo.sp_help_jobschedule (job_id, schedule_id, schedule_name, enabled, freq_type, freq_interval, freq_subday_type, freq_subday_interval,
	freq_relative_interval, freq_recurrence_factor, active_start_date, active_end_date, active_start_time, active_end_time, date_created,
	schedule_description, next_run_date, next_run_time, schedule_uid, job_count)
	SELECT j.job_id, s.schedule_id, s.schedule_name, s.enabled, s.freq_type, s.freq_interval, s.freq_subday_type, s.freq_subday_interval,
		s.freq_relative_interval, s.freq_recurrence_factor, s.active_start_date, s.active_end_date, s.active_start_time, s.active_end_time,
		s.date_created, s.schedule_description, j.next_run_date, j.next_run_time, s.schedule_uid, s.job_count
	FROM msdb.dbo.sp_help_job j INNER JOIN msdb.dbo.sp_help_schedule s ON s.schedule_id = j.next_run_schedule_id
INSERT INTO msdb.dbo.sp_help_alert VALUES
	(1, N'Severity 17 - Insufficient Resources', N'MSSQLSERVER', NULL, NULL, 0, 17, 1, 60, 0, 0, 0, 0, NULL, 1, NULL, NULL, 0, 0, 0,
		'00000000-0000-0000-0000-000000000000', NULL, 1, 0, NULL, N'Severity Alerts', 0),
	(2, N'Severity 24 - Hardware Error', N'MSSQLSERVER', NULL, NULL, 0, 24, 1, 0, 0, 0, 0, 0, N'Check the disk array.', 1, NULL, NULL, 1, 0, 0,
		'00000000-0000-0000-0000-000000000000', NULL, 1, 0, NULL, N'Severity Alerts', 0),
	(4, N'Test Data Reset Notice', N'MSSQLSERVER', NULL, NULL, 50020, 0, 1, 0, 0, 0, 0, 0, NULL, 1, N'OrdersTest', NULL, 0, 0, 0,
		'00000000-0000-0000-0000-000000000000', NULL, 1, 0, NULL, N'[Uncategorized]', 0)
INSERT INTO msdb.dbo.sp_help_notification VALUES
	(N'Severity 17 - Insufficient Resources', 1, N'DBA On Call', 1, 0, 0, 1, 1, 0),
	(N'Severity 24 - Hardware Error', 1, N'DBA On Call', 1, 1, 0, 1, 1, 0),
	(N'Test Data Reset Notice', 4, N'Test Team', 1, 0, 0, 1, 0, 0)
GO

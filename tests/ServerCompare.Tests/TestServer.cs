using System;
using System.IO;
using Quest.Compare.Server.MSSQL.PL.Components;

namespace ServerCompare.Tests
{
	/// <summary>
	/// A stand-in SQL Server started in this process on a free port. Its data set is the
	/// example server facts plus the objects the test writes.
	/// </summary>
	public sealed class TestServer : IDisposable
	{
		public const string Password = "StandIn#1";

		/// <summary>The sa login the connection uses.</summary>
		public const string SaLogin =
			"INSERT INTO master.sys.server_principals VALUES (N'sa', 1, 0x01, 'S', N'SQL_LOGIN', 0, '2003-04-08', '2009-03-10', N'master', N'us_english', NULL)\n" +
			"INSERT INTO master.sys.sql_logins (name, principal_id, sid, type, type_desc, is_disabled, create_date, modify_date, default_database_name, " +
			"default_language_name, credential_id, is_policy_checked, is_expiration_checked, password_hash) VALUES (N'sa', 1, 0x01, 'S', N'SQL_LOGIN', 0, " +
			"'2003-04-08', '2009-03-10', N'master', N'us_english', NULL, 1, 0, 0x01005A1B2C3DB26F2AED551016FE64AA08136F05CEA5CC990B7D)\n" +
			"INSERT INTO master.dbo.syslogins (sid, status, createdate, updatedate, name, dbname, password, language, denylogin, hasaccess, isntname, isntgroup, " +
			"isntuser, sysadmin, securityadmin, serveradmin, setupadmin, processadmin, diskadmin, dbcreator, bulkadmin, loginname) VALUES " +
			"(0x01, 9, '2003-04-08', '2009-03-10', N'sa', N'master', NULL, N'us_english', 0, 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, N'sa')\n" +
			"INSERT INTO master.dbo.sp_helpsrvrolemember (ServerRole, MemberName, MemberSID) VALUES (N'sysadmin', N'sa', 0x01)\n";

		private SqlServerStandIn.Server m_server;

		public string Folder { get; private set; }
		public int Port { get; private set; }

		public TestServer(string serverName, string objectsSql)
		{
			Folder = Path.Combine(Path.GetTempPath(), "sc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			string example = ExampleData("prod");
			File.WriteAllText(Path.Combine(Folder, "10-server.sql"), File.ReadAllText(Path.Combine(example, "10-server.sql")).Replace("PRODSQL", serverName));
			WriteObjects(objectsSql);
			m_server = new SqlServerStandIn.Server();
			Port = m_server.Start(Folder, 0);
		}

		/// <summary>Replaces the test's objects; the server answers from them after Restart.</summary>
		public void WriteObjects(string objectsSql)
		{
			File.WriteAllText(Path.Combine(Folder, "20-objects.sql"), SaLogin + objectsSql);
		}

		public void Restart()
		{
			m_server.Stop();
			m_server = new SqlServerStandIn.Server();
			m_server.Start(Folder, Port);
		}

		public string Journal
		{
			get { return File.Exists(m_server.JournalPath) ? File.ReadAllText(m_server.JournalPath) : string.Empty; }
		}

		public ConnectionOptions Options(string password = Password)
		{
			ConnectionOptions options = new ConnectionOptions();
			options.ServerName = "127.0.0.1," + Port;
			options.WindowsAuthentication = false;
			options.UserName = "sa";
			options.Password = password;
			return options;
		}

		public void Dispose()
		{
			m_server.Stop();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}

		/// <summary>Folder of one of the stand-in's example data sets.</summary>
		public static string ExampleData(string name)
		{
			for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "stubs", "SqlServer", "data", name);
				if (Directory.Exists(path))
					return path;
			}
			throw new DirectoryNotFoundException("stubs/SqlServer/data/" + name);
		}
	}
}

// Stand-in for Microsoft SQL Server: one virtual server (a data set) listening on one TCP port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
	/// <summary>
	/// A SQL Server speaking TDS 7.4 on one port, answering from the T-SQL scripts of a data folder.
	/// Script batches the clients run are appended to the journal file (JournalPath).
	/// </summary>
	public class Server
	{
		readonly List<Session> sessions = new List<Session>();
		readonly object journalLock = new object();
		TcpListener listener;
		int nextSpid = 51;

		/// <summary>The address to listen on; loopback unless set before Start.</summary>
		public IPAddress Address { get; set; } = IPAddress.Loopback;

		/// <summary>The journal file; &lt;data folder&gt;/journal.sql unless set before Start.</summary>
		public string JournalPath { get; set; }

		public int Port { get; private set; }

		/// <summary>The server name sent with messages (SERVERPROPERTY('ServerName')).</summary>
		public string Name { get; private set; }

		internal Engine Engine { get; private set; }

		/// <summary>Loads the data folder's scripts and starts listening; port 0 picks a free port. Returns the port.</summary>
		public int Start(string dataFolder, int port)
		{
			string folder = Path.GetFullPath(dataFolder);
			if (JournalPath == null)
				JournalPath = Path.Combine(folder, "journal.sql");
			Engine = new Engine();
			Engine.Load(folder, JournalPath);
			List<ResultSet> name = Engine.Execute("SELECT " + Engine.ServerPropertyExpression("ServerName"), null);
			Name = name[0].Rows.Count > 0 && name[0].Rows[0][0] != null ? name[0].Rows[0][0].ToString() : Path.GetFileName(folder);
			listener = new TcpListener(Address, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true, Name = "accept " + Port }.Start();
			return Port;
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Stop();
			listener = null;
			Session[] open;
			lock (sessions) open = sessions.ToArray();
			foreach (Session s in open) s.Close();
			Engine.Dispose();
		}

		void Accept()
		{
			TcpListener l = listener;
			while (true)
			{
				TcpClient client;
				try { client = l.AcceptTcpClient(); }
				catch (Exception) { return; }
				client.NoDelay = true;
				Session s;
				lock (sessions)
				{
					s = new Session(this, client, nextSpid++);
					sessions.Add(s);
				}
				new Thread(s.Run) { IsBackground = true }.Start();
			}
		}

		internal void Ended(Session s)
		{
			lock (sessions) sessions.Remove(s);
		}

		internal void Journal(string batch, string login, string database)
		{
			string entry = "-- " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " login " + login
				+ ", database " + database + "\n" + batch.Replace("\r", "").Trim() + "\nGO\n";
			lock (journalLock) File.AppendAllText(JournalPath, entry);
		}
	}
}

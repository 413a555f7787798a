// Stand-in for Microsoft SQL Server: starts one server per --data/--port pair.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace SqlServerStandIn
{
	static class Program
	{
		const string Usage = "usage: SqlServerStandIn --data <folder> --port <n> [--journal <file>] [--data … --port …] [--address <ip>]";

		static int Main(string[] args)
		{
			var servers = new List<Server>();
			var folders = new List<string>();
			var ports = new List<int>();
			IPAddress address = IPAddress.Loopback;
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				int port;
				if (args[i] == "--data" && value != null)
				{
					servers.Add(new Server());
					folders.Add(value);
				}
				else if (args[i] == "--port" && int.TryParse(value, out port) && servers.Count == ports.Count + 1)
					ports.Add(port);
				else if (args[i] == "--journal" && value != null && servers.Count > 0)
					servers[servers.Count - 1].JournalPath = value;
				else if (args[i] == "--address" && value != null && IPAddress.TryParse(value, out address)) { }
				else
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
				i++;
			}
			if (servers.Count == 0 || ports.Count != servers.Count)
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			for (int i = 0; i < servers.Count; i++)
			{
				try
				{
					servers[i].Address = address;
					int port = servers[i].Start(folders[i], ports[i]);
					Console.WriteLine("listening on " + address + "," + port);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(folders[i] + ": " + e.Message);
					return 1;
				}
			}
			// The servers run on background threads, so this sleep alone keeps the process alive;
			// unlike SQL Server, no command stops it, as a SHUTDOWN batch is only journaled.
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}

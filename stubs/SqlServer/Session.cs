// Stand-in for Microsoft SQL Server: one client connection (PRELOGIN, LOGIN7, SQL batches, RPC, ATTENTION).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
	class Session
	{
		const int PacketSize = 4096;
		readonly Server server;
		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly int spid;
		readonly Tds reply = new Tds();
		string login;
		string database = "master";
		bool closing;

		public Session(Server server, TcpClient client, int spid)
		{
			this.server = server;
			this.client = client;
			this.spid = spid;
			stream = client.GetStream();
		}

		public void Close()
		{
			try { client.Close(); } catch (Exception) { }
		}

		public void Run()
		{
			try
			{
				byte type;
				byte[] message;
				while (!closing && (message = Read(out type)) != null)
				{
					switch (type)
					{
						case 0x12: Prelogin(); break;
						case 0x10: Login(message); break;
						case 0x01: if (Ready()) Batch(Encoding.Unicode.GetString(message, Headers(message), message.Length - Headers(message))); break;
						case 0x03: if (Ready()) Rpc(message, Headers(message)); break;
						// Batches run to completion on this thread before the next packet is read,
						// so an ATTENTION only ever gets a bare acknowledgement; unlike SQL
						// Server, nothing in progress is cancelled.
						case 0x06: reply.Done(0xFD, Tds.DoneAttention, 0, 0); break;
						default: closing = true; continue;
					}
					reply.Send(stream, PacketSize, spid);
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			finally
			{
				Close();
				server.Ended(this);
			}
		}

		/// <summary>Reads one message, reassembled from its packets; null at end of stream.</summary>
		byte[] Read(out byte type)
		{
			type = 0;
			var body = new MemoryStream();
			var header = new byte[8];
			while (true)
			{
				if (!Fill(header, 8)) return null;
				type = header[0];
				int length = (header[2] << 8) | header[3];
				var data = new byte[Math.Max(0, length - 8)];
				if (!Fill(data, data.Length)) return null;
				body.Write(data, 0, data.Length);
				if ((header[1] & 0x01) != 0) return body.ToArray();
			}
		}

		bool Fill(byte[] buffer, int count)
		{
			for (int at = 0; at < count;)
			{
				int n = stream.Read(buffer, at, count - at);
				if (n <= 0) return false;
				at += n;
			}
			return true;
		}

		static int Headers(byte[] m)
		{
			return m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;
		}

		bool Ready()
		{
			if (login != null) return true;
			closing = true;
			return false;
		}

		void Prelogin()
		{
			// Options VERSION, ENCRYPTION (NOT_SUP: no TLS), INSTOPT, THREADID, MARS.
			string[] v = server.Engine.ProductVersion().Split('.');
			Func<int, byte> part = i => { int n; return (byte)(i < v.Length && int.TryParse(v[i], out n) ? n : 0); };
			byte[][] data = {
				new byte[] { part(0), part(1), 0, part(2), 0, 0 },
				new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
			int offset = data.Length * 5 + 1;
			for (int i = 0; i < data.Length; i++)
			{
				reply.Byte(i);
				reply.Byte(offset >> 8);
				reply.Byte(offset);
				reply.Byte(0);
				reply.Byte(data[i].Length);
				offset += data[i].Length;
			}
			reply.Byte(0xFF);
			foreach (byte[] d in data)
				foreach (byte b in d) reply.Byte(b);
		}

		void Login(byte[] m)
		{
			Func<int, string> field = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), 2 * BitConverter.ToUInt16(m, at + 2));
			string user = field(40);
			int pwOffset = BitConverter.ToUInt16(m, 44), pwLength = 2 * BitConverter.ToUInt16(m, 46);
			var pw = new byte[pwLength];
			for (int i = 0; i < pwLength; i++)
			{
				int b = m[pwOffset + i] ^ 0xA5;
				pw[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
			}
			string requested = field(68);
			// An empty user name always fails here, so Windows integrated (SSPI) logins, which SQL
			// Server accepts, are refused by this stub.
			string defaultDb = user.Length == 0 ? null : server.Engine.CheckLogin(user, Encoding.Unicode.GetString(pw));
			if (defaultDb == null)
			{
				reply.Message(true, 18456, 1, 14, "Login failed for user '" + user + "'.", server.Name);
				reply.Done(0xFD, 0, 0, 0);
				closing = true;
				return;
			}
			login = user;
			database = requested.Length > 0 && server.Engine.DatabaseExists(requested) ? requested : defaultDb;
			reply.EnvChange(1, database, "master");
			reply.Message(false, 5701, 2, 0, "Changed database context to '" + database + "'.", server.Name);
			reply.EnvChange(2, "us_english", "");
			reply.LoginAck(server.Engine.ProductVersion());
			// The packet size is always reported as 4096, whatever the client asked for in LOGIN7,
			// whereas SQL Server agrees to the requested size.
			reply.EnvChange(4, PacketSize.ToString(CultureInfo.InvariantCulture), PacketSize.ToString(CultureInfo.InvariantCulture));
			reply.Done(0xFD, 0, 0, 0);
		}

		void Batch(string text)
		{
			try
			{
				List<Token> tokens = TSql.Tokenize(text);
				if (tokens.Count == 0) { reply.Done(0xFD, 0, 0, 0); return; }
				if (Rewriter.IsQuery(tokens))
				{
					Select(tokens, null, false);
					return;
				}
				if (TryProcedure(tokens)) return;
				Script(text, tokens);
			}
			catch (SqlError e)
			{
				reply.Message(true, e.Number, 1, e.Class, e.Message, server.Name);
				reply.Done(0xFD, 0, 0, 0);
			}
		}

		void Select(List<Token> tokens, Dictionary<string, object> parameters, bool inProcedure)
		{
			string sql = new Rewriter(server.Engine, database, login).Convert(tokens);
			List<ResultSet> sets = server.Engine.Execute(sql, parameters);
			for (int i = 0; i < sets.Count; i++)
			{
				reply.Result(sets[i]);
				bool last = i == sets.Count - 1 && !inProcedure;
				reply.Done(inProcedure ? (byte)0xFF : (byte)0xFD, (ushort)((last ? 0 : Tds.DoneMore) | (sets[i].Columns.Count > 0 ? Tds.DoneCount : 0)), 0xC1, sets[i].Rows.Count);
			}
		}

		/// <summary>A batch that is one call (EXEC name args, or a bare name) of a procedure the data set has a table for.</summary>
		bool TryProcedure(List<Token> t)
		{
			int i = t[0].Is("EXEC") || t[0].Is("EXECUTE") ? 1 : 0;
			if (i >= t.Count || t[i].Kind != TokenKind.Name) return false;
			string key = server.Engine.ResolveProcedure(t[i].Parts, database);
			if (key == null) return false;
			var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			var positional = new List<object>();
			for (i++; i < t.Count; i++)
			{
				string name = null;
				if (t[i].Kind == TokenKind.Variable && i + 1 < t.Count && t[i + 1].IsSym("="))
				{
					name = t[i].Text;
					i += 2;
				}
				object value;
				if (i >= t.Count || !Literal(t, ref i, out value)) return false;
				if (name != null) named[name] = value; else positional.Add(value);
				if (i + 1 < t.Count && t[i + 1].IsSym(",")) i++;
				else if (i + 1 < t.Count && !(t[i + 1].IsSym(";") && i + 2 == t.Count)) return false;
			}
			ProcedureReply(server.Engine.Procedure(key, named, positional));
			return true;
		}

		static bool Literal(List<Token> t, ref int i, out object value)
		{
			value = null;
			Token k = t[i];
			if (k.Kind == TokenKind.String) value = k.Text;
			else if (k.Kind == TokenKind.Number) value = k.Text.Contains(".") ? (object)double.Parse(k.Text, CultureInfo.InvariantCulture) : long.Parse(k.Text, CultureInfo.InvariantCulture);
			else if (k.Kind == TokenKind.Binary) value = Enumerable.Range(0, k.Text.Length / 2).Select(x => Convert.ToByte(k.Text.Substring(2 * x, 2), 16)).ToArray();
			else if (k.Is("NULL")) value = null;
			else if (k.IsSym("-") && i + 1 < t.Count && t[i + 1].Kind == TokenKind.Number) value = -long.Parse(t[++i].Text, CultureInfo.InvariantCulture);
			else return false;
			return true;
		}

		void ProcedureReply(ResultSet set)
		{
			reply.Result(set);
			reply.Done(0xFF, (ushort)(Tds.DoneMore | Tds.DoneCount), 0xC1, set.Rows.Count);
			reply.ReturnStatus(0);
			reply.Done(0xFE, 0, 0xE0, 0);
		}

		void Rpc(byte[] m, int p)
		{
			string name;
			int nameLength = BitConverter.ToUInt16(m, p);
			p += 2;
			if (nameLength == 0xFFFF)
			{
				int id = BitConverter.ToUInt16(m, p);
				p += 2;
				name = id == 10 ? "sp_executesql" : "proc id " + id;
			}
			else
			{
				name = Encoding.Unicode.GetString(m, p, 2 * nameLength);
				p += 2 * nameLength;
			}
			p += 2;
			var parameters = new List<KeyValuePair<string, object>>();
			try
			{
				while (p < m.Length && m[p] != 0xFF && m[p] != 0x80)
				{
					int n = m[p++];
					string pname = Encoding.Unicode.GetString(m, p, 2 * n);
					p += 2 * n + 1;
					parameters.Add(new KeyValuePair<string, object>(pname, RpcValue(m, ref p)));
				}
				// Unlike SQL Server, sp_executesql runs only queries; any other statement is
				// appended to the journal without being executed, and its parameters are ignored.
				if (name == "sp_executesql" || name.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase))
				{
					if (parameters.Count == 0 || !(parameters[0].Value is string))
						throw new SqlError(214, 16, "Procedure expects parameter '@statement' of type 'ntext/nchar/nvarchar'.");
					List<Token> tokens = TSql.Tokenize((string)parameters[0].Value);
					if (Rewriter.IsQuery(tokens))
						Select(tokens, parameters.Skip(2).ToDictionary(x => x.Key, x => x.Value), true);
					else
						server.Journal((string)parameters[0].Value, login, database);
					reply.ReturnStatus(0);
					reply.Done(0xFE, 0, 0xE0, 0);
					return;
				}
				List<Token> nameTokens = TSql.Tokenize(name);
				string key = nameTokens.Count == 1 && nameTokens[0].Kind == TokenKind.Name ? server.Engine.ResolveProcedure(nameTokens[0].Parts, database) : null;
				if (key == null)
					throw new SqlError(2812, 16, "Could not find stored procedure '" + name + "'.");
				var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				var positional = new List<object>();
				foreach (var x in parameters)
					if (x.Key.Length > 0) named[x.Key] = x.Value; else positional.Add(x.Value);
				ProcedureReply(server.Engine.Procedure(key, named, positional));
			}
			catch (SqlError e)
			{
				reply.Message(true, e.Number, 1, e.Class, e.Message, server.Name);
				reply.Done(0xFE, 0, 0xE0, 0);
			}
		}

		/// <summary>Reads TYPE_INFO and the value of one RPC parameter.</summary>
		static object RpcValue(byte[] m, ref int p)
		{
			byte type = m[p++];
			switch (type)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24: case 0x6E: // INTN BITN FLTN DATETIMN GUIDN MONEYN
				{
					p++;
					int n = m[p++];
					int at = p;
					p += n;
					if (n == 0) return null;
					if (type == 0x26 || type == 0x68)
					{
						long v = 0;
						for (int i = n - 1; i >= 0; i--) v = (v << 8) | m[at + i];
						if (n < 8 && (m[at + n - 1] & 0x80) != 0 && type == 0x26 && n > 1) v -= 1L << (8 * n);
						return type == 0x68 ? (object)(v != 0) : v;
					}
					if (type == 0x6D) return n == 4 ? BitConverter.ToSingle(m, at) : BitConverter.ToDouble(m, at);
					if (type == 0x24) return new Guid(m.Skip(at).Take(16).ToArray());
					if (type == 0x6F)
					{
						if (n == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, at)).AddMinutes(BitConverter.ToUInt16(m, at + 2));
						return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, at)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, at + 4) / 0.3));
					}
					long money = n == 4 ? BitConverter.ToInt32(m, at) : ((long)BitConverter.ToInt32(m, at) << 32) | BitConverter.ToUInt32(m, at + 4);
					return money / 10000.0;
				}
				case 0x6A: case 0x6C: // DECIMALN NUMERICN
				{
					p++;
					p++;
					int scale = m[p++];
					int n = m[p++];
					if (n == 0) return null;
					decimal v = 0;
					for (int i = n - 1; i >= 1; i--) v = v * 256 + m[p + i];
					if (m[p] == 0) v = -v;
					p += n;
					return v / (decimal)Math.Pow(10, scale);
				}
				case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD: // NVARCHAR VARCHAR NCHAR CHAR VARBINARY BINARY
				{
					int max = BitConverter.ToUInt16(m, p);
					p += 2;
					bool text = type != 0xA5 && type != 0xAD;
					if (text) p += 5;
					byte[] data;
					if (max == 0xFFFF)
					{
						ulong total = BitConverter.ToUInt64(m, p);
						p += 8;
						if (total == ulong.MaxValue) return null;
						var ms = new MemoryStream();
						int chunk;
						while ((chunk = BitConverter.ToInt32(m, p)) != 0)
						{
							ms.Write(m, p + 4, chunk);
							p += 4 + chunk;
						}
						p += 4;
						data = ms.ToArray();
					}
					else
					{
						int n = BitConverter.ToUInt16(m, p);
						p += 2;
						if (n == 0xFFFF) return null;
						data = m.Skip(p).Take(n).ToArray();
						p += n;
					}
					if (!text) return data;
					return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.Default.GetString(data);
				}
				default:
					throw new SqlError(8009, 16, "The parameter type 0x" + type.ToString("X2") + " is not supported.");
			}
		}

		/// <summary>
		/// A batch the program executes as a script: PRINT and RAISERROR come back as messages or
		/// errors, USE changes the database, and the batch is appended to the journal. No other
		/// statement is interpreted.
		/// </summary>
		void Script(string text, List<Token> t)
		{
			server.Journal(text, login, database);
			int depth = 0;
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].IsSym("(")) depth++;
				else if (t[i].IsSym(")")) depth--;
				if (depth != 0) continue;
				if (t[i].Is("PRINT"))
				{
					i++;
					reply.Message(false, 0, 1, 0, Concat(text, t, ref i), server.Name);
				}
				else if (t[i].Is("USE") && i + 1 < t.Count && t[i + 1].Kind == TokenKind.Name)
				{
					string name = t[++i].Text;
					if (!server.Engine.DatabaseExists(name))
					{
						reply.Message(true, 911, 1, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.", server.Name);
						continue;
					}
					reply.EnvChange(1, name, database);
					reply.Message(false, 5701, 1, 0, "Changed database context to '" + name + "'.", server.Name);
					database = name;
				}
				else if (t[i].Is("RAISERROR") && i + 1 < t.Count && t[i + 1].IsSym("("))
				{
					int close = TSql.Match(t, i + 1);
					if (close < 0) throw new SqlError(102, 15, "Incorrect syntax near '('.");
					if (RaisError(text, t, i + 1, close)) { closing = true; break; }
					i = close;
				}
			}
			reply.Done(0xFD, 0, 0, 0);
		}

		/// <summary>Raises RAISERROR(msg, severity, state, args…); true when the severity ends the connection.</summary>
		bool RaisError(string text, List<Token> t, int open, int close)
		{
			List<List<Token>> args = TSql.Arguments(t, open, close);
			if (args.Count < 3) throw new SqlError(102, 15, "Incorrect syntax near ')'.");
			Func<int, string> arg = k => { int j = 0; var list = args[k]; return Concat(text, list, ref j); };
			int number = 50000, severity, state;
			if (!int.TryParse(arg(1), out severity) || !int.TryParse(arg(2), out state))
				throw new SqlError(102, 15, "Incorrect syntax near 'RAISERROR'.");
			string message = arg(0);
			if (args[0].Count == 1 && args[0][0].Kind == TokenKind.Number)
			{
				number = int.Parse(message, CultureInfo.InvariantCulture);
				message = server.Engine.MessageText(number);
				if (message == null)
				{
					reply.Message(true, 2758, 1, 16, "RAISERROR could not locate entry for error " + number + " in sysmessages.", server.Name);
					return false;
				}
			}
			int next = 3;
			// Each format specification is replaced by its argument's text as written, so width,
			// precision, flags and type are ignored, unlike SQL Server, which formats the value
			// (%5d pads to five characters there).
			message = Regex.Replace(message, "%%|%[-+ 0#]*\\d*(\\.\\d+)?[hlI]?\\d*[sdiuoxX]", x => x.Value == "%%" ? "%" : next < args.Count ? arg(next++) : "(null)");
			severity = Math.Max(0, Math.Min(25, severity));
			reply.Message(severity > 10, number, Math.Max(0, Math.Min(255, state)), severity, message, server.Name);
			// Unlike SQL Server, which refuses severities above 18 without WITH LOG and a sysadmin
			// login, this stub accepts them from any login and closes the connection at 20 or
			// more.
			return severity >= 20;
		}

		/// <summary>
		/// Evaluates a string expression made of literals, CHAR(n)/NCHAR(n) and numbers joined by +;
		/// any other operand is kept as its source text. Leaves i on the expression's last token.
		/// </summary>
		static string Concat(string text, List<Token> t, ref int i)
		{
			var sb = new StringBuilder();
			for (; i < t.Count; i++)
			{
				Token k = t[i];
				if (k.Kind == TokenKind.String || k.Kind == TokenKind.Number) sb.Append(k.Text);
				else if (k.Is("NULL")) { }
				else if (k.Kind == TokenKind.Name && i + 1 < t.Count && t[i + 1].IsSym("("))
				{
					int close = TSql.Match(t, i + 1);
					if (close < 0) close = t.Count - 1;
					int code;
					if ((k.Is("CHAR") || k.Is("NCHAR")) && close == i + 3 && int.TryParse(t[i + 2].Text, out code))
						sb.Append((char)code);
					else
						sb.Append(text, k.Start, t[close].End - k.Start);
					i = close;
				}
				else
					sb.Append(text, k.Start, k.End - k.Start);
				if (i + 1 < t.Count && t[i + 1].IsSym("+")) i++;
				else break;
			}
			return sb.ToString();
		}
	}
}

// Stand-in for Microsoft SQL Server: the data set held in an in-memory SQLite database, its
// catalog and procedure tables, logins and query execution.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	/// <summary>A column of a result set, in the TDS type it is sent as.</summary>
	class Column
	{
		public string Name;
		public byte Type;   // Tds.IntN, Tds.BitN, Tds.FltN, Tds.DateTimeN, Tds.GuidN, Tds.NVarChar, Tds.VarBinary
		public int Length;  // bytes; 0xFFFF for (MAX)
	}

	class ResultSet
	{
		public List<Column> Columns = new List<Column>();
		public List<object[]> Rows = new List<object[]>();
	}

	/// <summary>
	/// The data set. Every table lives in SQLite under the name "db.schema.name" (lower case).
	/// A procedure's result set is the table of the same name (master.dbo.xp_msver, msdb.dbo.sp_help_job …);
	/// SERVERPROPERTY and FULLTEXTSERVICEPROPERTY read master.dbo.SERVERPROPERTY (property, value).
	/// </summary>
	class Engine : IDisposable
	{
		// Positional arguments of the procedures the program calls with them (EXEC proc N'arg').
		static readonly Dictionary<string, string[]> Positional = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase) {
			{ "xp_msver", new[] { "name" } },
			{ "sp_helpdb", new[] { "name" } },
			{ "sp_helpsrvrole", new[] { "ServerRole" } },
			{ "sp_helpsrvrolemember", new[] { "ServerRole" } } };

		readonly SqliteConnection db;
		public readonly HashSet<string> Tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public Engine()
		{
			db = new SqliteConnection("Data Source=:memory:");
			db.Open();
		}

		public void Dispose()
		{
			lock (this) db.Dispose();
		}

		/// <summary>Runs every *.sql file of the folder in file-name order, each batch (ended by a GO line) through the rewriter.</summary>
		public void Load(string folder, string journalPath)
		{
			var files = Directory.GetFiles(folder, "*.sql")
				.Where(f => !string.Equals(Path.GetFullPath(f), Path.GetFullPath(journalPath), StringComparison.Ordinal)
					&& !string.Equals(Path.GetFileName(f), "journal.sql", StringComparison.OrdinalIgnoreCase))
				.OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal);
			// The catalog (the tables under their SQL Server names) comes first, then the data set.
			string catalog;
			using (var reader = new StreamReader(typeof(Engine).Assembly.GetManifestResourceStream("catalog.sql")))
				catalog = reader.ReadToEnd();
			var scripts = new[] { new KeyValuePair<string, string>("catalog.sql", catalog) }
				.Concat(files.Select(f => new KeyValuePair<string, string>(Path.GetFileName(f), File.ReadAllText(f))));
			foreach (var script in scripts)
			{
				var rewriter = new Rewriter(this, "master", "sa");
				int line = 1, batchLine = 1;
				var batch = new StringBuilder();
				foreach (string raw in script.Value.Replace("\r", "").Split('\n').Concat(new[] { "GO" }))
				{
					if (raw.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
					{
						try
						{
							List<Token> tokens = TSql.Tokenize(batch.ToString());
							if (tokens.Count > 0) Execute(rewriter.Convert(tokens), null);
						}
						catch (Exception e)
						{
							throw new Exception(script.Key + ", batch at line " + batchLine + ": " + e.Message, e);
						}
						finally
						{
							RefreshTables();
						}
						batch.Length = 0;
						batchLine = line + 1;
					}
					else
						batch.Append(raw).Append('\n');
					line++;
				}
			}
		}

		void RefreshTables()
		{
			lock (this)
			{
				Tables.Clear();
				using (var cmd = db.CreateCommand())
				{
					cmd.CommandText = "SELECT name FROM sqlite_master WHERE type IN ('table','view')";
					using (var r = cmd.ExecuteReader())
						while (r.Read()) Tables.Add(r.GetString(0));
				}
			}
		}

		public static string Key(List<string> parts, string database)
		{
			int n = parts.Count;
			string schema = n >= 2 ? parts[n - 2] : "";
			string dbName = n >= 3 ? parts[n - 3] : "";
			return ((dbName == "" ? database : dbName) + "." + (schema == "" ? "dbo" : schema) + "." + parts[n - 1]).ToLowerInvariant();
		}

		/// <summary>The SQLite table for a name, or null. sys.* falls back to master.</summary>
		public string Resolve(List<string> parts, string database)
		{
			// Names of four or more parts, which SQL Server reads as an object on a linked server,
			// resolve to nothing here.
			if (parts.Count > 3) return null;
			string key = Key(parts, database);
			if (Tables.Contains(key)) return key;
			// A sys name missing from the given database is served from master's copy, whereas SQL
			// Server's catalog views in each database describe that database's own objects.
			if (parts.Count >= 2 && parts[parts.Count - 2].Equals("sys", StringComparison.OrdinalIgnoreCase) && Tables.Contains("master.sys." + parts[parts.Count - 1].ToLowerInvariant()))
				return "master.sys." + parts[parts.Count - 1].ToLowerInvariant();
			return null;
		}

		/// <summary>The table behind a procedure, or null. sp_ and xp_ procedures are also found in master.</summary>
		public string ResolveProcedure(List<string> parts, string database)
		{
			string key = Resolve(parts, database);
			string name = parts[parts.Count - 1].ToLowerInvariant();
			if (key == null && parts.Count < 3 && (name.StartsWith("sp_") || name.StartsWith("xp_")))
				key = Resolve(new List<string> { "master", parts.Count == 2 ? parts[0] : "", name }, database);
			return key;
		}

		/// <summary>
		/// The id is a string hash of the lower-case table key, so a name gets the same positive id
		/// on every load; SQL Server assigns an id when the object is created.
		/// </summary>
		public static int ObjectId(string key)
		{
			int h = 17;
			foreach (char c in key) h = unchecked(h * 31 + c);
			return (h & 0x3fffffff) + 1;
		}

		public string ServerPropertyExpression(string property)
		{
			if (!Tables.Contains("master.dbo.serverproperty")) return "NULL";
			return "(SELECT value FROM \"master.dbo.serverproperty\" WHERE property = " + TSql.Literal(property) + ")";
		}

		public string RoleMemberExpression(string role, string login)
		{
			if (!Tables.Contains("master.dbo.sp_helpsrvrolemember")) return "NULL";
			return "(SELECT COUNT(*) > 0 FROM \"master.dbo.sp_helpsrvrolemember\" WHERE ServerRole = " + TSql.Literal(role)
				+ " AND MemberName = " + TSql.Literal(login) + ")";
		}

		public bool DatabaseExists(string name)
		{
			string[] system = { "master", "msdb", "model", "tempdb" };
			if (system.Contains(name, StringComparer.OrdinalIgnoreCase) || Tables.Any(t => t.StartsWith(name + ".", StringComparison.OrdinalIgnoreCase)))
				return true;
			if (!Tables.Contains("master.dbo.sp_helpdb")) return false;
			return Execute("SELECT COUNT(*) FROM \"master.dbo.sp_helpdb\" WHERE name = " + TSql.Literal(name), null)[0].Rows[0][0].Equals(1L);
		}

		public static string Affinity(string type)
		{
			switch (type)
			{
				case "bit": case "tinyint": case "smallint": case "int": case "bigint":
					return "integer";
				case "float": case "real": case "decimal": case "numeric": case "money": case "smallmoney":
					return "real";
				case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": case "sql_variant":
					return "blob";
				default:
					return "text";
			}
		}

		/// <summary>The result set of a procedure: its table, filtered by each non-NULL parameter that names one of its columns.</summary>
		public ResultSet Procedure(string key, Dictionary<string, object> named, List<object> positional)
		{
			var columns = new List<string>();
			foreach (object[] row in Execute("PRAGMA table_info(" + TSql.Quote(key) + ")", null)[0].Rows)
				columns.Add((string)row[1]);
			var filters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			foreach (var p in named)
				filters[p.Key.TrimStart('@')] = p.Value;
			string[] names;
			if (positional.Count > 0 && Positional.TryGetValue(key.Substring(key.LastIndexOf('.') + 1), out names))
				for (int i = 0; i < positional.Count && i < names.Length; i++)
					filters[names[i]] = positional[i];
			var where = new List<string>();
			var args = new Dictionary<string, object>();
			foreach (var p in filters)
			{
				string column = columns.FirstOrDefault(c => c.Equals(p.Key, StringComparison.OrdinalIgnoreCase));
				// A parameter that names no column or carries NULL is dropped without error, and
				// so is a positional argument past the known names; SQL Server rejects an unknown
				// parameter or too many arguments.
				if (column == null || p.Value == null || p.Value is DBNull) continue;
				string arg = "@p" + args.Count;
				where.Add(TSql.Quote(column) + " = " + arg);
				args[arg] = p.Value;
			}
			string sql = "SELECT * FROM " + TSql.Quote(key) + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "");
			return Execute(sql, args)[0];
		}

		/// <summary>Runs SQLite text and returns its result sets (statements without columns give none).</summary>
		public List<ResultSet> Execute(string sql, Dictionary<string, object> parameters)
		{
			var sets = new List<ResultSet>();
			lock (this)
			{
				try
				{
					using (var cmd = db.CreateCommand())
					{
						cmd.CommandText = sql;
						if (parameters != null)
							foreach (var p in parameters)
								cmd.Parameters.Add(new SqliteParameter(p.Key, SqliteValue(p.Value)));
						using (var r = cmd.ExecuteReader())
						{
							do
							{
								if (r.FieldCount == 0) continue;
								var set = new ResultSet();
								var declared = new string[r.FieldCount];
								for (int i = 0; i < r.FieldCount; i++)
								{
									set.Columns.Add(new Column { Name = r.GetName(i) });
									declared[i] = r.GetDataTypeName(i) ?? "";
								}
								while (r.Read())
								{
									var row = new object[r.FieldCount];
									for (int i = 0; i < row.Length; i++)
										row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
									set.Rows.Add(row);
								}
								for (int i = 0; i < declared.Length; i++)
									SetType(set.Columns[i], declared[i], set.Rows.Select(x => x[i]).Where(x => x != null).ToList());
								sets.Add(set);
							} while (r.NextResult());
						}
					}
				}
				catch (SqliteException e)
				{
					throw Translate(e);
				}
			}
			if (sets.Count == 0) sets.Add(new ResultSet());
			return sets;
		}

		static object SqliteValue(object v)
		{
			// A string compared with a uniqueidentifier column may carry braces, as SQL Server accepts.
			string s = v as string;
			if (s != null && Regex.IsMatch(s, "^\\{[0-9A-Fa-f]{8}-([0-9A-Fa-f]{4}-){3}[0-9A-Fa-f]{12}\\}$")) return s.Substring(1, 36);
			if (v is Guid || v is decimal) return v.ToString();
			if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
			if (v is bool) return (bool)v ? 1L : 0L;
			return v ?? DBNull.Value;
		}

		static SqlError Translate(SqliteException e)
		{
			string m = e.Message;
			Match x;
			if ((x = Regex.Match(m, "no such column: (\\S+)")).Success)
				return new SqlError(207, 16, "Invalid column name '" + x.Groups[1].Value.Split('.').Last() + "'.");
			if ((x = Regex.Match(m, "no such table: (\\S+)")).Success)
				return new SqlError(208, 16, "Invalid object name '" + x.Groups[1].Value + "'.");
			if ((x = Regex.Match(m, "no such function: (\\S+)")).Success)
				return new SqlError(195, 15, "'" + x.Groups[1].Value + "' is not a recognized built-in function name.");
			if ((x = Regex.Match(m, "near \"([^\"]*)\": syntax error")).Success)
				return new SqlError(102, 15, "Incorrect syntax near '" + x.Groups[1].Value + "'.");
			// Only four SQLite messages map to SQL Server error numbers (207, 208, 195, 102);
			// every other failure is reported as syntax error 102 at level 15, a constraint
			// violation included.
			return new SqlError(102, 15, "Incorrect syntax: " + m.Replace("\n", " "));
		}

		/// <summary>The TDS type of a column: from the SQL Server type kept in the declared type, else from the values.</summary>
		static void SetType(Column c, string declared, List<object> values)
		{
			string type = null, length = "";
			if (declared.StartsWith("ss", StringComparison.OrdinalIgnoreCase) && declared.IndexOf('_') > 0)
			{
				int u = declared.IndexOf('_');
				length = declared.Substring(2, u - 2);
				type = declared.Substring(u + 1).Split(' ')[0].ToLowerInvariant();
			}
			int n;
			bool hasLength = int.TryParse(length, out n);
			switch (type)
			{
				case "tinyint": c.Type = Tds.IntN; c.Length = 1; return;
				case "smallint": c.Type = Tds.IntN; c.Length = 2; return;
				case "int": c.Type = Tds.IntN; c.Length = 4; return;
				case "bigint": c.Type = Tds.IntN; c.Length = 8; return;
				case "bit": c.Type = Tds.BitN; c.Length = 1; return;
				// Decimal, numeric and money columns go out as 8-byte floats, not as SQL Server's
				// decimal or money TDS types, so values beyond a double's precision lose digits.
				case "float": case "real": case "decimal": case "numeric": case "money": case "smallmoney":
					c.Type = Tds.FltN; c.Length = 8; return;
				// date and datetime2 columns are sent as the 8-byte datetime type, not as SQL
				// Server's own date and datetime2 types.
				case "datetime": case "smalldatetime": case "date": case "datetime2":
					c.Type = Tds.DateTimeN; c.Length = 8; return;
				case "uniqueidentifier": c.Type = Tds.GuidN; c.Length = 16; return;
				case "binary": case "varbinary": case "image": case "timestamp": case "rowversion":
					c.Type = Tds.VarBinary;
					c.Length = type == "timestamp" || type == "rowversion" ? 8 : hasLength && n <= 8000 ? n : type == "image" || length == "max" ? 0xFFFF : 8000;
					if (c.Length != 0xFFFF && values.Any(v => Tds.Bytes(v).Length > c.Length)) c.Length = 0xFFFF;
					return;
				case null: case "sql_variant":
					break;
				default:
					c.Type = Tds.NVarChar;
					c.Length = type == "sysname" ? 256 : hasLength && n <= 4000 ? 2 * n : hasLength || length == "max" || type == "text" || type == "ntext" || type == "xml" ? 0xFFFF : 8000;
					if (c.Length != 0xFFFF && values.Any(v => 2 * Tds.Text(v).Length > c.Length))
						c.Length = values.Any(v => Tds.Text(v).Length > 4000) ? 0xFFFF : 8000;
					return;
			}
			if (values.Count == 0 || values.All(v => v is long || v is int || v is bool))
			{
				c.Type = Tds.IntN;
				c.Length = values.All(v => !(v is long) || ((long)v >= int.MinValue && (long)v <= int.MaxValue)) ? 4 : 8;
			}
			else if (values.All(v => v is long || v is double))
			{
				c.Type = Tds.FltN;
				c.Length = 8;
			}
			else if (values.All(v => v is byte[]))
			{
				c.Type = Tds.VarBinary;
				c.Length = values.Any(v => ((byte[])v).Length > 8000) ? 0xFFFF : 8000;
			}
			else
			{
				c.Type = Tds.NVarChar;
				c.Length = values.Any(v => Tds.Text(v).Length > 4000) ? 0xFFFF : 8000;
			}
		}

		/// <summary>
		/// Checks a SQL login against master.sys.sql_logins (or SQL Server 2000's master.dbo.sysxlogins):
		/// the password hash is SQL Server's 0x0100 (salted SHA-1) or 0x0200 (salted SHA-512) form.
		/// Gives the login's default database, or null when the login fails.
		/// </summary>
		public string CheckLogin(string login, string password)
		{
			string table = Tables.Contains("master.sys.sql_logins") ? "master.sys.sql_logins" : Tables.Contains("master.dbo.sysxlogins") ? "master.dbo.sysxlogins" : null;
			if (table == null) return null;
			ResultSet set = Execute("SELECT * FROM " + TSql.Quote(table) + " WHERE name = @name", new Dictionary<string, object> { { "@name", login } })[0];
			if (set.Rows.Count == 0) return null;
			object[] row = set.Rows[0];
			Func<string, object> get = name =>
			{
				int i = set.Columns.FindIndex(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
				return i < 0 ? null : row[i];
			};
			object disabled = get("is_disabled");
			if (disabled != null && System.Convert.ToInt64(disabled) != 0) return null;
			byte[] hash = (get("password_hash") ?? get("password")) as byte[];
			if (!PasswordMatches(hash, password)) return null;
			return (get("default_database_name") ?? get("dbname") ?? "master").ToString();
		}

		static bool PasswordMatches(byte[] hash, string password)
		{
			if (hash == null || hash.Length == 0) return password.Length == 0;
			if (hash.Length < 6 || hash[1] != 0 || (hash[0] != 1 && hash[0] != 2)) return false;
			byte[] input = Encoding.Unicode.GetBytes(password).Concat(hash.Skip(2).Take(4)).ToArray();
			byte[] digest;
			using (HashAlgorithm h = hash[0] == 1 ? (HashAlgorithm)SHA1.Create() : SHA512.Create())
				digest = h.ComputeHash(input);
			return hash.Length >= 6 + digest.Length && digest.SequenceEqual(hash.Skip(6).Take(digest.Length));
		}

		public string ProductVersion()
		{
			if (!Tables.Contains("master.dbo.xp_msver")) return "9.00.0.00";
			List<object[]> rows = Execute("SELECT Character_Value FROM \"master.dbo.xp_msver\" WHERE Name = 'ProductVersion'", null)[0].Rows;
			return rows.Count == 1 && rows[0][0] != null ? rows[0][0].ToString() : "9.00.0.00";
		}

		public string MessageText(int number)
		{
			if (!Tables.Contains("master.dbo.sysmessages")) return null;
			// Returns the description with the lowest msglangid whatever the session language,
			// whereas SQL Server gives the message in the session's language.
			List<object[]> rows = Execute("SELECT description FROM \"master.dbo.sysmessages\" WHERE error = " + number + " ORDER BY msglangid", null)[0].Rows;
			return rows.Count > 0 ? rows[0][0] as string : null;
		}
	}
}

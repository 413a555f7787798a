// Stand-in for Microsoft SQL Server: reads T-SQL text into tokens and rewrites it into SQLite's dialect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
	enum TokenKind { Name, String, Binary, Number, Variable, Symbol }

	class Token
	{
		public TokenKind Kind;
		// Name: the parts joined with dots; String: the value; Binary: the hex digits; otherwise the text.
		public string Text;
		// Name only: the parts of a 1- to 4-part name; an empty part stands for an omitted one (db..name).
		public List<string> Parts;
		// Name only: the single part was written in brackets or double quotes, so it is never a keyword.
		public bool Quoted;
		public int Start, End;

		public bool Is(string word)
		{
			return Kind == TokenKind.Name && !Quoted && Parts.Count == 1 && string.Equals(Parts[0], word, StringComparison.OrdinalIgnoreCase);
		}

		public bool IsSym(string s)
		{
			return Kind == TokenKind.Symbol && Text == s;
		}

		public string Last
		{
			get { return Parts[Parts.Count - 1]; }
		}
	}

	/// <summary>An error reported to the client as an ERROR token, with SQL Server's number and class.</summary>
	class SqlError : Exception
	{
		public readonly int Number;
		public readonly byte Class;

		public SqlError(int number, byte cls, string message) : base(message)
		{
			Number = number;
			Class = cls;
		}
	}

	static class TSql
	{
		public static List<Token> Tokenize(string s)
		{
			var list = new List<Token>();
			int i = 0, n = s.Length;
			while (i < n)
			{
				char c = s[i];
				char next = i + 1 < n ? s[i + 1] : '\0';
				int start = i;
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && next == '-')
				{
					while (i < n && s[i] != '\n') i++;
					continue;
				}
				if (c == '/' && next == '*')
				{
					int close = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = close < 0 ? n : close + 2;
					continue;
				}
				var t = new Token();
				if (c == '\'' || ((c == 'N' || c == 'n') && next == '\''))
				{
					if (c != '\'') i++;
					t.Kind = TokenKind.String;
					t.Text = ReadQuoted(s, ref i, '\'');
				}
				else if (c == '0' && (next == 'x' || next == 'X'))
				{
					i += 2;
					while (i < n && Uri.IsHexDigit(s[i])) i++;
					t.Kind = TokenKind.Binary;
					t.Text = s.Substring(start + 2, i - start - 2);
					if (t.Text.Length % 2 == 1) t.Text = "0" + t.Text;
				}
				else if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
				{
					while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
					if (i < n && (s[i] == 'e' || s[i] == 'E'))
					{
						i++;
						if (i < n && (s[i] == '+' || s[i] == '-')) i++;
						while (i < n && char.IsDigit(s[i])) i++;
					}
					t.Kind = TokenKind.Number;
					t.Text = s.Substring(start, i - start);
				}
				else if (c == '@')
				{
					i++;
					if (i < n && s[i] == '@') i++;
					while (i < n && IsWordChar(s[i])) i++;
					t.Kind = TokenKind.Variable;
					t.Text = s.Substring(start, i - start);
				}
				else if (c == '[' || c == '"' || char.IsLetter(c) || c == '_' || c == '#')
				{
					t.Kind = TokenKind.Name;
					t.Parts = new List<string>();
					while (true)
					{
						if (i < n && (s[i] == '[' || s[i] == '"'))
						{
							char q = s[i];
							t.Parts.Add(ReadQuoted(s, ref i, q == '[' ? ']' : '"'));
							t.Quoted = true;
						}
						else
						{
							int w = i;
							while (i < n && IsWordChar(s[i])) i++;
							t.Parts.Add(s.Substring(w, i - w));
						}
						if (i + 1 < n && s[i] == '.' && s[i + 1] != '*')
							i++;
						else
							break;
					}
					t.Quoted = t.Quoted && t.Parts.Count == 1;
					t.Text = string.Join(".", t.Parts);
				}
				else
				{
					string two = i + 1 < n ? s.Substring(i, 2) : "";
					t.Kind = TokenKind.Symbol;
					t.Text = two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "!<" || two == "!>" ? two : c.ToString();
					i += t.Text.Length;
				}
				t.Start = start;
				t.End = i;
				list.Add(t);
			}
			return list;
		}

		static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
		}

		static string ReadQuoted(string s, ref int i, char close)
		{
			var sb = new StringBuilder();
			int start = i++;
			while (true)
			{
				if (i >= s.Length)
					throw new SqlError(105, 15, "Unclosed quotation mark after the character string '" + s.Substring(start + 1) + "'.");
				if (s[i] == close)
				{
					if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
					i++;
					return sb.ToString();
				}
				sb.Append(s[i++]);
			}
		}

		/// <summary>Index of the ")" matching the "(" at open, or -1.</summary>
		public static int Match(List<Token> t, int open)
		{
			int depth = 0;
			for (int i = open; i < t.Count; i++)
			{
				if (t[i].IsSym("(")) depth++;
				else if (t[i].IsSym(")") && --depth == 0) return i;
			}
			return -1;
		}

		/// <summary>Splits the tokens between open+1 and close-1 at the commas outside inner parentheses.</summary>
		public static List<List<Token>> Arguments(List<Token> t, int open, int close)
		{
			var args = new List<List<Token>>();
			var cur = new List<Token>();
			int depth = 0;
			for (int i = open + 1; i < close; i++)
			{
				if (t[i].IsSym("(")) depth++;
				if (t[i].IsSym(")")) depth--;
				if (depth == 0 && t[i].IsSym(",")) { args.Add(cur); cur = new List<Token>(); continue; }
				cur.Add(t[i]);
			}
			if (cur.Count > 0 || args.Count > 0) args.Add(cur);
			return args;
		}

		public static string Quote(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		public static string Literal(string value)
		{
			return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
		}
	}

	/// <summary>
	/// Rewrites one T-SQL batch into SQLite: 1- to 3-part table names become the SQLite table
	/// "db.schema.name", N'' and 0x literals, TOP n, CAST/CONVERT, ISNULL, string + and the
	/// server functions are translated, and CREATE TABLE column types are kept in the declared type
	/// so result columns can be sent in their SQL Server types.
	/// </summary>
	class Rewriter
	{
		static readonly HashSet<string> NotAlias = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"WHERE", "INNER", "JOIN", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "ON", "ORDER", "GROUP", "UNION",
			"HAVING", "WITH", "SET", "VALUES", "SELECT", "EXCEPT", "INTERSECT", "OPTION", "FOR", "NATURAL", "DEFAULT" };

		static readonly HashSet<string> StatementStart = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"CREATE", "INSERT", "UPDATE", "DELETE", "DROP", "ALTER" };

		readonly Engine engine;
		public string Database;
		public string Login;

		/// <summary>A batch that starts with SELECT and holds no statement that changes data or objects.</summary>
		public static bool IsQuery(List<Token> t)
		{
			if (t.Count == 0 || !t[0].Is("SELECT")) return false;
			int depth = 0;
			foreach (Token k in t)
			{
				if (k.IsSym("(")) depth++;
				else if (k.IsSym(")")) depth--;
				else if (depth == 0 && k.Kind == TokenKind.Name && !k.Quoted && k.Parts.Count == 1 && (StatementStart.Contains(k.Text) || k.Is("INTO")))
					return false;
			}
			return true;
		}

		public Rewriter(Engine engine, string database, string login)
		{
			this.engine = engine;
			Database = database;
			Login = login;
		}

		class Frame
		{
			public string Top;
			public bool InFrom;
		}

		public string Convert(List<Token> t)
		{
			var sb = new StringBuilder();
			var frames = new Stack<Frame>();
			frames.Push(new Frame());
			int expect = 0; // 1: a table name follows, 2: a table or view being created
			string prev = null;
			for (int i = 0; i < t.Count; i++)
			{
				Token k = t[i];
				Frame f = frames.Peek();
				if (sb.Length > 0) sb.Append(' ');
				if (expect != 0 && k.Kind == TokenKind.Name && !k.Is("AS"))
				{
					bool create = expect == 2;
					expect = 0;
					string key;
					if (create)
					{
						key = Engine.Key(k.Parts, Database);
						engine.Tables.Add(key);
					}
					else
					{
						key = engine.Resolve(k.Parts, Database);
						if (key == null)
							throw new SqlError(208, 16, "Invalid object name '" + k.Text + "'.");
					}
					sb.Append(TSql.Quote(key));
					Token after = i + 1 < t.Count ? t[i + 1] : null;
					bool hasAlias = after != null && (after.Is("AS") || (after.Kind == TokenKind.Name && (after.Quoted || !NotAlias.Contains(after.Text))));
					if ((f.InFrom || prev == "JOIN") && !hasAlias)
						sb.Append(" AS ").Append(TSql.Quote(k.Last));
					if (create && prev == "TABLE" && after != null && after.IsSym("("))
					{
						int close = TSql.Match(t, i + 1);
						if (close < 0) throw Syntax(after);
						sb.Append(' ').Append(ColumnDefinitions(t, i + 1, close));
						i = close;
					}
					prev = null;
					continue;
				}
				expect = 0;
				switch (k.Kind)
				{
					case TokenKind.String:
						sb.Append(TSql.Literal(k.Text));
						break;
					case TokenKind.Binary:
						sb.Append("X'").Append(k.Text).Append('\'');
						break;
					case TokenKind.Number:
						sb.Append(k.Text);
						break;
					case TokenKind.Variable:
						// Of the @@ functions only @@SERVERNAME is translated; any other, such as
						// @@VERSION or @@ROWCOUNT, fails here with error 102, while SQL Server
						// returns its value.
						if (string.Equals(k.Text, "@@SERVERNAME", StringComparison.OrdinalIgnoreCase))
							sb.Append(engine.ServerPropertyExpression("ServerName"));
						else if (k.Text.StartsWith("@@"))
							throw new SqlError(102, 15, "Incorrect syntax near '" + k.Text + "'.");
						else
							sb.Append(k.Text);
						break;
					case TokenKind.Symbol:
						if (k.Text == "(")
							frames.Push(new Frame());
						else if (k.Text == ")" && frames.Count > 1)
						{
							Frame done = frames.Pop();
							if (done.Top != null) sb.Append("LIMIT ").Append(done.Top).Append(' ');
						}
						else if (k.Text == "," && f.InFrom)
							expect = 1;
						else if (k.Text == ";" && frames.Count == 1)
						{
							if (f.Top != null) sb.Append("LIMIT ").Append(f.Top).Append(' ');
							f.Top = null;
							f.InFrom = false;
						}
						// A + becomes || only beside a string literal; between two string columns
						// or variables it stays +, which SQLite treats as numeric addition,
						// whereas SQL Server concatenates them.
						if (k.Text == "+" && ((i > 0 && t[i - 1].Kind == TokenKind.String) || (i + 1 < t.Count && t[i + 1].Kind == TokenKind.String)))
							sb.Append("||");
						else if (k.Text == "!=" || k.Text == "<>")
							sb.Append("<>");
						else
							sb.Append(k.Text);
						break;
					case TokenKind.Name:
						if (k.Parts.Count > 1)
						{
							// alias.column or table.column: SQLite sees the last two parts.
							sb.Append(TSql.Quote(k.Parts[k.Parts.Count - 2])).Append('.').Append(TSql.Quote(k.Last));
							break;
						}
						if (k.Quoted)
						{
							sb.Append(TSql.Quote(k.Last));
							break;
						}
						if (frames.Count == 1 && sb.Length > 1 && StatementStart.Contains(k.Text))
						{
							// T-SQL needs no separator between statements; SQLite does.
							if (f.Top != null) sb.Append("LIMIT ").Append(f.Top).Append(' ');
							if (sb.ToString().TrimEnd().EndsWith(";")) sb.Length = sb.ToString().TrimEnd().Length + 1;
							else sb.Append("; ");
							f.Top = null;
							f.InFrom = false;
						}
						i = Word(t, i, sb, f, ref expect, prev);
						prev = k.Text.ToUpperInvariant();
						break;
				}
			}
			if (frames.Count > 1)
				throw new SqlError(102, 15, "Incorrect syntax near ')'.");
			if (frames.Peek().Top != null)
				sb.Append(" LIMIT ").Append(frames.Peek().Top);
			return sb.ToString();
		}

		/// <summary>Writes one unquoted word and returns the index of the last token it used.</summary>
		int Word(List<Token> t, int i, StringBuilder sb, Frame f, ref int expect, string prev)
		{
			Token k = t[i];
			string word = k.Text.ToUpperInvariant();
			Token next = i + 1 < t.Count ? t[i + 1] : null;
			switch (word)
			{
				// TOP is read only as a literal number or as one token in parentheses and becomes
				// a LIMIT; SQL Server also accepts TOP with PERCENT or WITH TIES, which are not
				// read as part of it here.
				case "TOP":
					if (next != null && next.Kind == TokenKind.Number) { f.Top = next.Text; return i + 1; }
					if (next != null && next.IsSym("(") && i + 3 < t.Count && t[i + 3].IsSym(")")) { f.Top = t[i + 2].Text; return i + 3; }
					throw Syntax(k);
				case "FROM":
					f.InFrom = true;
					expect = 1;
					break;
				case "JOIN":
				case "INTO":
				case "UPDATE":
					expect = 1;
					break;
				case "TABLE":
				case "VIEW":
					expect = prev == "CREATE" ? 2 : 1;
					break;
				case "INSERT":
					sb.Append("INSERT");
					if (next == null || !next.Is("INTO")) { sb.Append(" INTO"); expect = 1; }
					return i;
				case "DELETE":
					sb.Append("DELETE");
					if (next == null || !next.Is("FROM")) { sb.Append(" FROM"); expect = 1; }
					return i;
				case "WHERE":
				case "ON":
				case "GROUP":
				case "ORDER":
				case "HAVING":
				case "UNION":
				case "EXCEPT":
				case "INTERSECT":
				case "SET":
				case "VALUES":
				case "SELECT":
					f.InFrom = false;
					break;
				case "USE":
					if (next == null || next.Kind != TokenKind.Name) throw Syntax(k);
					Database = next.Text;
					sb.Length = Math.Max(0, sb.Length - 1);
					return i + 1;
				case "SYSTEM_USER":
					sb.Append(TSql.Literal(Login));
					return i;
				case "ISNULL":
				case "SERVERPROPERTY":
				case "FULLTEXTSERVICEPROPERTY":
				case "OBJECT_ID":
				case "IS_SRVROLEMEMBER":
				case "CAST":
				case "CONVERT":
					// Only a call: the same words are also column names (object_id).
					if (next == null || !next.IsSym("(")) break;
					if (word == "ISNULL") { sb.Append("IFNULL"); return i; }
					return Function(t, i, word, sb);
			}
			sb.Append(k.Text);
			return i;
		}

		int Function(List<Token> t, int i, string word, StringBuilder sb)
		{
			if (i + 1 >= t.Count || !t[i + 1].IsSym("(")) throw Syntax(t[i]);
			int close = TSql.Match(t, i + 1);
			if (close < 0) throw Syntax(t[i + 1]);
			List<List<Token>> args = TSql.Arguments(t, i + 1, close);
			if (word == "CAST")
			{
				List<Token> a = args.Count == 1 ? args[0] : null;
				int asAt = a == null ? -1 : a.FindLastIndex(x => x.Is("AS"));
				if (asAt < 1) throw Syntax(t[i]);
				sb.Append("CAST(").Append(Convert(a.GetRange(0, asAt))).Append(" AS ").Append(CastType(a[asAt + 1])).Append(')');
				return close;
			}
			if (word == "CONVERT")
			{
				// The style in CONVERT's third argument is ignored, and CastType drops any length,
				// so CONVERT(varchar(3), x) neither formats nor truncates the value as SQL Server
				// does.
				if (args.Count < 2 || args[0].Count == 0) throw Syntax(t[i]);
				sb.Append("CAST(").Append(Convert(args[1])).Append(" AS ").Append(CastType(args[0][0])).Append(')');
				return close;
			}
			var values = new List<string>();
			foreach (List<Token> a in args)
			{
				if (a.Count != 1 || (a[0].Kind != TokenKind.String && a[0].Kind != TokenKind.Name))
					throw new SqlError(102, 15, "Incorrect syntax near '" + word + "'.");
				values.Add(a[0].Text);
			}
			if (values.Count == 0) throw Syntax(t[i]);
			switch (word)
			{
				case "IS_SRVROLEMEMBER":
					sb.Append(engine.RoleMemberExpression(values[0], values.Count > 1 ? values[1] : Login));
					break;
				case "OBJECT_ID":
					// A second argument of OBJECT_ID, which SQL Server uses as the object type, is
					// read but takes no part in the lookup here.
					string key = engine.Resolve(TSql.Tokenize(values[0]).FirstOrDefault()?.Parts ?? new List<string> { "" }, Database);
					sb.Append(key == null ? "NULL" : Engine.ObjectId(key).ToString(CultureInfo.InvariantCulture));
					break;
				default:
					sb.Append(engine.ServerPropertyExpression(values[0]));
					break;
			}
			return close;
		}

		static string CastType(Token type)
		{
			switch (Engine.Affinity(type.Last.ToLowerInvariant()))
			{
				case "integer": return "INTEGER";
				case "real": return "REAL";
				case "blob": return "BLOB";
				default: return "TEXT";
			}
		}

		/// <summary>
		/// CREATE TABLE's column list: each column keeps its SQL Server type inside the declared
		/// SQLite type as "ss&lt;length&gt;_&lt;type&gt; &lt;affinity&gt;", and text columns compare
		/// case-insensitively unless a case-sensitive collation is given.
		/// </summary>
		string ColumnDefinitions(List<Token> t, int open, int close)
		{
			var defs = new List<string>();
			foreach (List<Token> d in TSql.Arguments(t, open, close))
			{
				if (d.Count == 0) throw Syntax(t[close]);
				Token first = d[0];
				if (first.Is("CONSTRAINT") || first.Is("PRIMARY") || first.Is("UNIQUE") || first.Is("CHECK") || first.Is("FOREIGN"))
				{
					defs.Add(Convert(d));
					continue;
				}
				if (d.Count < 2 || d[1].Kind != TokenKind.Name) throw Syntax(first);
				string type = d[1].Last.ToLowerInvariant();
				string length = "";
				int j = 2;
				if (j < d.Count && d[j].IsSym("("))
				{
					length = d[j + 1].Text.ToLowerInvariant();
					while (j < d.Count && !d[j].IsSym(")")) j++;
					j++;
				}
				string affinity = Engine.Affinity(type);
				var sb = new StringBuilder();
				sb.Append(TSql.Quote(first.Last)).Append(" ss").Append(length).Append('_').Append(type).Append(' ').Append(affinity);
				var rest = new List<Token>();
				bool collate = false;
				for (; j < d.Count; j++)
				{
					if (d[j].Is("COLLATE") && j + 1 < d.Count)
					{
						// Only a collation name containing _CS compares case-sensitively here; a
						// binary collation such as Latin1_General_BIN gets NOCASE, though SQL
						// Server compares it case-sensitively.
						sb.Append(d[++j].Text.IndexOf("_CS", StringComparison.OrdinalIgnoreCase) >= 0 ? " COLLATE BINARY" : " COLLATE NOCASE");
						collate = true;
					}
					else if (d[j].Is("IDENTITY"))
					{
						// IDENTITY and its seed and increment are dropped, so the column loses the
						// identity property it has in SQL Server.
						if (j + 1 < d.Count && d[j + 1].IsSym("(")) j = d.FindIndex(j, x => x.IsSym(")"));
					}
					else
						rest.Add(d[j]);
				}
				if (!collate && affinity == "text") sb.Append(" COLLATE NOCASE");
				if (rest.Count > 0) sb.Append(' ').Append(Convert(rest));
				defs.Add(sb.ToString());
			}
			return "(" + string.Join(", ", defs) + ")";
		}

		static SqlError Syntax(Token near)
		{
			return new SqlError(102, 15, "Incorrect syntax near '" + (near.Kind == TokenKind.String ? near.Text : near.Text) + "'.");
		}
	}
}

// Stand-in for Microsoft SQL Server: the TDS 7.4 tokens the server sends and the value encodings.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>Builds the tokens of one reply and sends them in packets of type 4 (tabular result).</summary>
	class Tds
	{
		public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DateTimeN = 0x6F, GuidN = 0x24, NVarChar = 0xE7, VarBinary = 0xA5;
		public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		static readonly DateTime Epoch = new DateTime(1900, 1, 1);

		readonly MemoryStream ms = new MemoryStream();
		public bool HasError;

		public void Byte(int b) { ms.WriteByte((byte)b); }
		public void UShort(int v) { Byte(v); Byte(v >> 8); }
		public void Int(int v) { UShort(v); UShort(v >> 16); }
		public void Long(long v) { Int((int)v); Int((int)(v >> 32)); }
		void Raw(byte[] b) { ms.Write(b, 0, b.Length); }

		public void BVarChar(string s)
		{
			Byte(s.Length);
			Raw(Encoding.Unicode.GetBytes(s));
		}

		public void UsVarChar(string s)
		{
			UShort(s.Length);
			Raw(Encoding.Unicode.GetBytes(s));
		}

		public void Done(byte token, ushort status, ushort command, long rows)
		{
			Byte(token);
			UShort(status | (HasError && token != 0xFF ? DoneError : 0));
			UShort(command);
			Long(rows);
		}

		public void Message(bool error, int number, int state, int cls, string text, string server)
		{
			if (error) HasError = true;
			Byte(error ? 0xAA : 0xAB);
			UShort(4 + 1 + 1 + 2 + 2 * text.Length + 1 + 2 * server.Length + 1 + 4);
			Int(number);
			Byte(state);
			Byte(cls);
			UsVarChar(text);
			BVarChar(server);
			BVarChar("");
			// The line number is always 1 and the procedure name empty, while SQL Server reports
			// the line and procedure where the message arose.
			Int(1);
		}

		public void EnvChange(int type, string value, string old)
		{
			Byte(0xE3);
			UShort(1 + 1 + 2 * value.Length + 1 + 2 * old.Length);
			Byte(type);
			BVarChar(value);
			BVarChar(old);
		}

		public void LoginAck(string productVersion)
		{
			string[] v = productVersion.Split('.');
			Func<int, int> part = i => { int n; return i < v.Length && int.TryParse(v[i], out n) ? n : 0; };
			const string program = "Microsoft SQL Server";
			// Collation, then the acknowledgement of TDS 7.4.
			Byte(0xE3);
			UShort(1 + 1 + Collation.Length + 1);
			Byte(7);
			Byte(Collation.Length);
			Raw(Collation);
			Byte(0);
			Byte(0xAD);
			UShort(1 + 4 + 1 + 2 * program.Length + 4);
			Byte(1);
			// The acknowledged TDS version is always 7.4, whatever the client asked for; SQL
			// Server acknowledges the version agreed with the client.
			Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			BVarChar(program);
			Byte(part(0));
			Byte(part(1));
			Byte(part(2) >> 8);
			Byte(part(2));
		}

		public void ReturnStatus(int value)
		{
			Byte(0x79);
			Int(value);
		}

		public void Result(ResultSet set)
		{
			if (set.Columns.Count == 0) return;
			long mark = ms.Length;
			try { Rows(set); }
			catch (Exception) { ms.SetLength(mark); throw; }
		}

		void Rows(ResultSet set)
		{
			Byte(0x81);
			UShort(set.Columns.Count);
			foreach (Column c in set.Columns)
			{
				// Every column goes out with user type 0 and only the nullable flag, whereas SQL
				// Server sets these flags, such as identity or updatable, per column.
				Int(0);
				UShort(0x0001);
				Byte(c.Type);
				if (c.Type == NVarChar || c.Type == VarBinary)
				{
					UShort(c.Length);
					// Every NVarChar column carries the same fixed collation, while SQL Server
					// sends each column's own collation.
					if (c.Type == NVarChar) Raw(Collation);
				}
				else
					Byte(c.Length);
				BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
			}
			foreach (object[] row in set.Rows)
			{
				Byte(0xD1);
				for (int i = 0; i < row.Length; i++)
					Value(set.Columns[i], row[i]);
			}
		}

		void Value(Column c, object v)
		{
			if (c.Type == NVarChar || c.Type == VarBinary)
			{
				byte[] data = v == null ? null : c.Type == NVarChar ? Encoding.Unicode.GetBytes(Text(v)) : Bytes(v);
				if (c.Length == 0xFFFF)
				{
					// PLP: total length, chunks, terminator.
					if (data == null) { Long(-1); return; }
					Long(data.Length);
					for (int at = 0; at < data.Length; at += 8000)
					{
						int n = Math.Min(8000, data.Length - at);
						Int(n);
						ms.Write(data, at, n);
					}
					Int(0);
				}
				else if (data == null)
					UShort(0xFFFF);
				else
				{
					UShort(data.Length);
					Raw(data);
				}
				return;
			}
			if (v == null) { Byte(0); return; }
			try
			{
				switch (c.Type)
				{
					case IntN:
						long n = v is string ? long.Parse((string)v, CultureInfo.InvariantCulture) : Convert.ToInt64(v, CultureInfo.InvariantCulture);
						Byte(c.Length);
						for (int i = 0; i < c.Length; i++) Byte((int)(n >> (8 * i)));
						break;
					case BitN:
						Byte(1);
						Byte(v is string ? (((string)v).Equals("true", StringComparison.OrdinalIgnoreCase) || (string)v == "1" ? 1 : 0) : Convert.ToInt64(v) != 0 ? 1 : 0);
						break;
					case FltN:
						Byte(8);
						Raw(BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
						break;
					case GuidN:
						Byte(16);
						Raw((v is byte[] && ((byte[])v).Length == 16 ? new Guid((byte[])v) : new Guid(v.ToString())).ToByteArray());
						break;
					case DateTimeN:
						DateTime d = v is DateTime ? (DateTime)v : ParseDate(v.ToString());
						Byte(8);
						Int((d.Date - Epoch).Days);
						Int((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
						break;
				}
			}
			catch (FormatException)
			{
				throw new SqlError(245, 16, "Conversion failed when converting the value '" + v + "' of column '" + c.Name + "'.");
			}
		}

		static DateTime ParseDate(string s)
		{
			string[] formats = { "yyyyMMdd HH:mm:ss.fff", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss.FFFFFFF",
				"yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" };
			DateTime d;
			if (DateTime.TryParseExact(s.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			return DateTime.Parse(s, CultureInfo.InvariantCulture);
		}

		public static string Text(object v)
		{
			if (v is byte[]) return "0x" + BitConverter.ToString((byte[])v).Replace("-", "");
			if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
			return Convert.ToString(v, CultureInfo.InvariantCulture) ?? "";
		}

		public static byte[] Bytes(object v)
		{
			if (v == null) return new byte[0];
			return v as byte[] ?? Encoding.UTF8.GetBytes(Text(v));
		}

		/// <summary>Sends the reply in packets of at most packetSize bytes, the last one marked end of message.</summary>
		public void Send(Stream stream, int packetSize, int spid)
		{
			byte[] data = ms.ToArray();
			int at = 0, id = 1;
			do
			{
				int n = Math.Min(packetSize - 8, data.Length - at);
				bool last = at + n >= data.Length;
				var packet = new byte[n + 8];
				packet[0] = 4;
				packet[1] = (byte)(last ? 1 : 0);
				packet[2] = (byte)((n + 8) >> 8);
				packet[3] = (byte)(n + 8);
				packet[4] = (byte)(spid >> 8);
				packet[5] = (byte)spid;
				packet[6] = (byte)id++;
				Array.Copy(data, at, packet, 8, n);
				stream.Write(packet, 0, packet.Length);
				at += n;
			} while (at < data.Length);
			stream.Flush();
			ms.SetLength(0);
			HasError = false;
		}
	}
}

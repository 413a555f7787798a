/*
 * Writes DataTables and DataSets to a compact binary stream and reads them back, keeping each
 * row's state and the values of its stored versions. A DataSet is its name, a table count and the
 * tables; a table is its name, the columns (name plus TypeCode), a column nullability bitmap, a
 * row count and the rows. Each row is a state byte followed, for each stored version, by a null
 * bitmap and the non-null values in column order. The serialize and deserialize methods walk this
 * same layout, so a change to one needs the same change to the other.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
namespace Quest.DBAdmin.Common.Sys
{
	public class DataSerializer
	{
		/// <summary>
		/// Indexed by the version number each row state selects: 0 picks Original, 1 picks Current.
		/// </summary>
		private static readonly DataRowVersion[] arrVersion = new DataRowVersion[2]
		{
			DataRowVersion.Original,
			DataRowVersion.Current
		};
		/// <summary>
		/// Dates are written as file times: ticks in UTC counted from 1601-01-01. A date before 1601
		/// gives a negative count, which DateTime.ToFileTime and FromFileTime would refuse.
		/// </summary>
		private static readonly long FileTimeOrigin = new DateTime(1601, 1, 1).Ticks;
		/// <summary>
		/// Indexed by TypeCode value, so a code read from the stream maps straight to a column
		/// type; slot 17 is null because no TypeCode has that value, and Empty and DBNull also map
		/// to null.
		/// </summary>
		private static readonly Type[] _Types = new Type[19]
		{
			null,
			typeof(object),
			null,
			typeof(bool),
			typeof(char),
			typeof(sbyte),
			typeof(byte),
			typeof(short),
			typeof(ushort),
			typeof(int),
			typeof(uint),
			typeof(long),
			typeof(ulong),
			typeof(float),
			typeof(double),
			typeof(decimal),
			typeof(DateTime),
			null,
			typeof(string)
		};
		public static void SerializeDataSet(Stream stream, DataSet ds)
		{
			BinaryWriter binaryWriter = new BinaryWriter(stream);
			// A null name could not be written as a string, so null or empty names become
			// "DataSet", and that change stays on the caller's DataSet.
			if (ds.DataSetName == null || ds.DataSetName == string.Empty)
			{
				ds.DataSetName = "DataSet";
			}
			binaryWriter.Write(ds.DataSetName);
			// The reader uses this count to know how many tables follow; there is no end marker.
			binaryWriter.Write(ds.Tables.Count);
			for (int i = 0; i < ds.Tables.Count; i++)
			{
				SerializeDataTable(binaryWriter, ds.Tables[i]);
			}
		}
		public static void SerializeDataTable(BinaryWriter bw, DataTable dt)
		{
			DataColumnCollection columns = dt.Columns;
			int count = columns.Count;
			TypeCode[] typeCodes = new TypeCode[count];
			bool[] allowNulls = new bool[count];
			bw.Write(dt.TableName);
			bw.Write(count);
			for (int i = 0; i < count; i++)
			{
				DataColumn dataColumn = columns[i];
				// Only the TypeCode of the column's type is stored, so a byte[] column is recorded
				// as Object and comes back as an object column.
				TypeCode typeCode = Type.GetTypeCode(dataColumn.DataType);
				typeCodes[i] = typeCode;
				bw.Write(dataColumn.ColumnName);
				bw.Write((int)typeCode);
				allowNulls[i] = dataColumn.AllowDBNull;
			}
			BitArray bitArray = new BitArray(allowNulls);
			// One bit per column rounded up to whole bytes: 10 columns give (10 + 7) / 8 = 2
			// bytes, bit j for column j, lowest bit first.
			byte[] bitmap = new byte[(count + 7) / 8];
			bitArray.CopyTo(bitmap, 0);
			bw.Write(bitmap);
			bw.Write(dt.Rows.Count);
			foreach (DataRow row in dt.Rows)
			{
				byte state = 0;
				int firstVersion;
				int lastVersion;
				// The state decides which versions are stored: Unchanged and Deleted rows store
				// only Original (a deleted row has no Current), Added rows only Current (they have
				// no Original), and Modified rows both, Original first.
				switch (row.RowState)
				{
				case DataRowState.Unchanged:
					firstVersion = (lastVersion = 0);
					state = 0;
					break;
				case DataRowState.Deleted:
					firstVersion = (lastVersion = 0);
					state = 1;
					break;
				case DataRowState.Added:
					firstVersion = (lastVersion = 1);
					state = 2;
					break;
				case DataRowState.Modified:
					firstVersion = 0;
					lastVersion = 1;
					state = 3;
					break;
				default:
					// Any other state, such as Detached, stops the write with an exception.
					throw new ApplicationException("Intolerable row state: " + row.RowState);
				}
				bw.Write(state);
				for (int i = firstVersion; i <= lastVersion; i++)
				{
					DataRowVersion version = arrVersion[i];
					// The BitArray and bitmap buffer are shared by all rows and versions, so the
					// bits are cleared before this version's nulls are marked.
					bitArray.SetAll(false);
					for (int j = 0; j < count; j++)
					{
						if (row[j, version] == DBNull.Value)
						{
							bitArray.Set(j, true);
						}
					}
					bitArray.CopyTo(bitmap, 0);
					bw.Write(bitmap);
					for (int j = 0; j < count; j++)
					{
						object obj = row[j, version];
						// Nulls appear only in the bitmap; nothing is written for them among the
						// values.
						if (!(obj == DBNull.Value))
						{
							// A column of one of these types has its value written raw with no
							// type code, since the reader knows the type from the column header.
							switch (typeCodes[j])
							{
							case TypeCode.Boolean:
								bw.Write((bool)obj);
								continue;
							case TypeCode.Char:
								bw.Write((char)obj);
								continue;
							case TypeCode.SByte:
								bw.Write((sbyte)obj);
								continue;
							case TypeCode.Byte:
								bw.Write((byte)obj);
								continue;
							case TypeCode.Int16:
								bw.Write((short)obj);
								continue;
							case TypeCode.UInt16:
								bw.Write((ushort)obj);
								continue;
							case TypeCode.Int32:
								bw.Write((int)obj);
								continue;
							case TypeCode.UInt32:
								bw.Write((uint)obj);
								continue;
							case TypeCode.Int64:
								bw.Write((long)obj);
								continue;
							case TypeCode.UInt64:
								bw.Write((ulong)obj);
								continue;
							case TypeCode.Single:
								bw.Write((float)obj);
								continue;
							case TypeCode.Double:
								bw.Write((double)obj);
								continue;
							case TypeCode.Decimal:
								bw.Write((decimal)obj);
								continue;
							case TypeCode.DateTime:
								bw.Write(((DateTime)obj).ToUniversalTime().Ticks - FileTimeOrigin);
								continue;
							case TypeCode.String:
								bw.Write((string)obj);
								continue;
							}
							// Columns whose TypeCode has no case above, such as Object, prefix
							// each value with its own runtime TypeCode: an Object column holding
							// the int 5 writes 9 and then the four bytes of 5.
							bw.Write((int)Type.GetTypeCode(obj.GetType()));
							switch (Type.GetTypeCode(obj.GetType()))
							{
							case TypeCode.Boolean:
								bw.Write((bool)obj);
								continue;
							case TypeCode.Char:
								bw.Write((char)obj);
								continue;
							case TypeCode.SByte:
								bw.Write((sbyte)obj);
								continue;
							case TypeCode.Byte:
								bw.Write((byte)obj);
								continue;
							case TypeCode.Int16:
								bw.Write((short)obj);
								continue;
							case TypeCode.UInt16:
								bw.Write((ushort)obj);
								continue;
							case TypeCode.Int32:
								bw.Write((int)obj);
								continue;
							case TypeCode.UInt32:
								bw.Write((uint)obj);
								continue;
							case TypeCode.Int64:
								bw.Write((long)obj);
								continue;
							case TypeCode.UInt64:
								bw.Write((ulong)obj);
								continue;
							case TypeCode.Single:
								bw.Write((float)obj);
								continue;
							case TypeCode.Double:
								bw.Write((double)obj);
								continue;
							case TypeCode.Decimal:
								bw.Write((decimal)obj);
								continue;
							case TypeCode.DateTime:
								bw.Write(((DateTime)obj).ToUniversalTime().Ticks - FileTimeOrigin);
								continue;
							case TypeCode.String:
								bw.Write((string)obj);
								continue;
							}
							// Any other value must be an Array: a long length, then one byte per
							// element. Each element must unbox as a byte. Other values throw.
							if (obj is Array)
							{
								// A byte[] reports TypeCode.Object, so the code written before
								// this length is 1, and the reader's fallback for codes without a
								// case reads this length and the bytes.
								bw.Write((long)((Array)obj).Length);
								for (long index = 0L; index < ((Array)obj).Length; index++)
								{
									bw.Write((byte)((Array)obj).GetValue(index));
								}
							}
							else
							{
								throw new ApplicationException("Intolerable value type: " + obj.GetType());
							}
						}
					}
				}
			}
		}
		public static void SerializeDataTable(Stream stream, DataTable dt)
		{
			// The writer is not disposed, so the caller's stream is left open.
			BinaryWriter bw = new BinaryWriter(stream);
			SerializeDataTable(bw, dt);
		}
		public static DataSet DeserializeDataSet(Stream stream)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			// The first string is the DataSet name, followed by the table count written by
			// SerializeDataSet.
			DataSet dataSet = new DataSet(binaryReader.ReadString());
			int tableCount = binaryReader.ReadInt32();
			for (int i = 0; i < tableCount; i++)
			{
				DataTable table = DeserializeTable(binaryReader);
				dataSet.Tables.Add(table);
			}
			return dataSet;
		}
		public static DataTable DeserializeTable(BinaryReader br)
		{
			DataColumn column;
			DataTable dataTable = new DataTable(br.ReadString());
			// BeginLoadData suspends notifications, index upkeep and constraints until EndLoadData
			// below.
			dataTable.BeginLoadData();
			int columnCount = br.ReadInt32();
			// Each column takes at least 5 bytes (a one-byte length prefix for an empty name plus
			// a four-byte type code), so a count that cannot fit is refused before any column is
			// read: with 12 bytes left, at most 12 / 5 = 2 columns pass.
			CheckCount(br, columnCount, 5);
			dataTable.MinimumCapacity = columnCount;
			TypeCode[] typeCodes = new TypeCode[columnCount];
			for (int i = 0; i < columnCount; i++)
			{
				string columnName = br.ReadString();
				TypeCode typeCode = (TypeCode)br.ReadInt32();
				// Codes outside 0 to 18 cannot index _Types and are refused.
				if ((int)typeCode < 0 || (int)typeCode >= _Types.Length)
				{
					throw new InvalidDataException("Unknown type code: " + (int)typeCode);
				}
				typeCodes[i] = typeCode;
				Type type = _Types[(int)typeCode];
				column = new DataColumn(columnName, type);
				dataTable.Columns.Add(column);
			}
			// Same size the writer used for each bitmap, (count + 7) / 8.
			int bitmapSize = (columnCount + 7) / 8;
			byte[] buffer = new byte[bitmapSize];
			br.Read(buffer, 0, bitmapSize);
			BitArray bitArray = new BitArray(buffer);
			// Cutting the length to the column count drops the padding bits of the last byte.
			bitArray.Length = columnCount;
			bool[] allowNulls = new bool[columnCount];
			bitArray.CopyTo(allowNulls, 0);
			int rowCount = br.ReadInt32();
			DataRowCollection rows = dataTable.Rows;
			for (int j = 0; j < rowCount; j++)
			{
				// Reverses the writer's state mapping; the state also sets how many versions
				// follow.
				byte state = br.ReadByte();
				int firstVersion;
				int lastVersion;
				DataRowState rowState;
				switch (state)
				{
				case 0:
					firstVersion = 0;
					lastVersion = 0;
					rowState = DataRowState.Unchanged;
					break;
				case 1:
					firstVersion = 0;
					lastVersion = 0;
					rowState = DataRowState.Deleted;
					break;
				case 2:
					firstVersion = 1;
					lastVersion = 1;
					rowState = DataRowState.Added;
					break;
				case 3:
					firstVersion = 0;
					lastVersion = 1;
					rowState = DataRowState.Modified;
					break;
				default:
					throw new ApplicationException("Intolerable flag state: " + state);
				}
				DataRow dataRow = dataTable.NewRow();
				// The row is added before its values are set, so it starts in the Added state.
				rows.Add(dataRow);
				dataRow.BeginEdit();
				for (int version = firstVersion; version <= lastVersion; version++)
				{
					// Each stored version begins with its own null bitmap, read into the shared
					// buffer.
					br.Read(buffer, 0, bitmapSize);
					bitArray = new BitArray(buffer);
					for (int k = 0; k < columnCount; k++)
					{
						if (bitArray.Get(k))
						{
							dataRow[k] = DBNull.Value;
							continue;
						}
						switch (typeCodes[k])
						{
						case TypeCode.Boolean:
							dataRow[k] = br.ReadBoolean();
							continue;
						case TypeCode.Char:
							dataRow[k] = br.ReadChar();
							continue;
						case TypeCode.SByte:
							dataRow[k] = br.ReadSByte();
							continue;
						case TypeCode.Byte:
							dataRow[k] = br.ReadByte();
							continue;
						case TypeCode.Int16:
							dataRow[k] = br.ReadInt16();
							continue;
						case TypeCode.UInt16:
							dataRow[k] = br.ReadUInt16();
							continue;
						case TypeCode.Int32:
							dataRow[k] = br.ReadInt32();
							continue;
						case TypeCode.UInt32:
							dataRow[k] = br.ReadUInt32();
							continue;
						case TypeCode.Int64:
							dataRow[k] = br.ReadInt64();
							continue;
						case TypeCode.UInt64:
							dataRow[k] = br.ReadUInt64();
							continue;
						case TypeCode.Single:
							dataRow[k] = br.ReadSingle();
							continue;
						case TypeCode.Double:
							dataRow[k] = br.ReadDouble();
							continue;
						case TypeCode.Decimal:
							dataRow[k] = br.ReadDecimal();
							continue;
						// The stored count is shifted back by FileTimeOrigin, marked UTC and
						// converted to local time, so values come back with a local Kind.
						case TypeCode.DateTime:
							dataRow[k] = new DateTime(br.ReadInt64() + FileTimeOrigin, DateTimeKind.Utc).ToLocalTime();
							continue;
						case TypeCode.String:
							dataRow[k] = br.ReadString();
							continue;
						}
						// A column of any other type carries a TypeCode before each value; a code
						// with no case below, including Object, means a long length followed by
						// that many bytes.
						TypeCode typeCode = (TypeCode)br.ReadInt32();
						switch (typeCode)
						{
						case TypeCode.Boolean:
							dataRow[k] = br.ReadBoolean();
							continue;
						case TypeCode.Char:
							dataRow[k] = br.ReadChar();
							continue;
						case TypeCode.SByte:
							dataRow[k] = br.ReadSByte();
							continue;
						case TypeCode.Byte:
							dataRow[k] = br.ReadByte();
							continue;
						case TypeCode.Int16:
							dataRow[k] = br.ReadInt16();
							continue;
						case TypeCode.UInt16:
							dataRow[k] = br.ReadUInt16();
							continue;
						case TypeCode.Int32:
							dataRow[k] = br.ReadInt32();
							continue;
						case TypeCode.UInt32:
							dataRow[k] = br.ReadUInt32();
							continue;
						case TypeCode.Int64:
							dataRow[k] = br.ReadInt64();
							continue;
						case TypeCode.UInt64:
							dataRow[k] = br.ReadUInt64();
							continue;
						case TypeCode.Single:
							dataRow[k] = br.ReadSingle();
							continue;
						case TypeCode.Double:
							dataRow[k] = br.ReadDouble();
							continue;
						case TypeCode.Decimal:
							dataRow[k] = br.ReadDecimal();
							continue;
						case TypeCode.DateTime:
							dataRow[k] = new DateTime(br.ReadInt64() + FileTimeOrigin, DateTimeKind.Utc).ToLocalTime();
							continue;
						case TypeCode.String:
							dataRow[k] = br.ReadString();
							continue;
						}
						dataRow[k] = ReadByteArray(br, br.ReadInt64());
					}
					// After version 0, AcceptChanges makes those values the Original version and a
					// Modified row reopens editing so version 1 becomes Current; an Added row
					// never reaches this and stays Added.
					if (version == 0)
					{
						dataRow.AcceptChanges();
						if (lastVersion > 0)
						{
							dataRow.BeginEdit();
						}
					}
				}
				// Deleting an accepted row marks it Deleted while keeping its Original values.
				if (rowState == DataRowState.Deleted)
				{
					dataRow.Delete();
				}
				dataRow.EndEdit();
			}
			dataTable.EndLoadData();
			return dataTable;
		}
		public static DataTable DeserializeTable(Stream stream)
		{
			BinaryReader binaryReader = new BinaryReader(stream);
			return DeserializeTable(binaryReader);
		}
		private static void CheckCount(BinaryReader br, long count, int minBytesPerItem)
		{
			if (count < 0)
			{
				throw new InvalidDataException("Invalid item count: " + count);
			}
			Stream s = br.BaseStream;
			// Only a seekable stream can report the bytes remaining; for other streams a bad count
			// shows up only when a read runs out.
			if (s.CanSeek && count > (s.Length - s.Position) / minBytesPerItem)
			{
				throw new EndOfStreamException();
			}
		}
		private static byte[] ReadByteArray(BinaryReader br, long length)
		{
			CheckCount(br, length, 1);
			// The result is a single byte array, so lengths above int.MaxValue are refused.
			if (length > int.MaxValue)
			{
				throw new InvalidDataException("Invalid array length: " + length);
			}
			MemoryStream ms = new MemoryStream();
			byte[] chunk = new byte[4096];
			long remaining = length;
			while (remaining > 0)
			{
				// Reads at most 4096 bytes at a time: a length of 10000 takes reads of 4096, 4096
				// and 1808, or more if the stream returns less per call.
				int n = br.Read(chunk, 0, (int)Math.Min(chunk.Length, remaining));
				// A read of zero bytes means the stream ended before the array did.
				if (n <= 0)
				{
					throw new EndOfStreamException();
				}
				ms.Write(chunk, 0, n);
				remaining -= n;
			}
			return ms.ToArray();
		}
	}
}

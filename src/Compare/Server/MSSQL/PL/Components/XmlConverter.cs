/*
 * Serializes one value into an XmlElement and restores it. The runtime type's full name goes into
 * an InnerType attribute and the value goes into the element's content. WriteData and ReadData
 * must agree for each type: strings may go into a CDATA section with a placeholder standing in for
 * "]]>", DateTime uses the "R" pattern, double and float use the invariant culture, byte arrays
 * become uppercase hex, and PropertyValue uses its own XML methods. On reading, the type named by
 * InnerType picks the branch, and a public static Parse method is the fallback for any other type.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using System.Drawing.Imaging;
using System.Reflection;

using Quest.DBAdmin.Common.Sys;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Every member is static, and the abstract modifier keeps the class from being instantiated.
	/// </summary>
	public abstract class XmlConverter
	{
		/// <summary>
		/// Writes the data.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="value">The value.</param>
		public static void WriteData (XmlElement node, object value)
		{
			// A null value is marked with the literal type name "null" and gets no content;
			// ReadData checks for this before any type lookup.
			if (value == null)
			{
				node.SetAttribute ("InnerType", "null");
				return;
			}

			// The attribute is set before any branch, so every non-null value, DBNull included,
			// carries the type name that ReadData resolves.
			node.SetAttribute ("InnerType", value.GetType ().FullName);

			if (value is System.DBNull)
			{
				return;
			}

			// PropertyValue writes itself through WriteXML; ReadData mirrors this by calling
			// ReadXML on a new instance.
			if (value is PropertyValue)
			{
				((PropertyValue) value).WriteXML (node);
				return;
			}

			if (value is string)
			{
				// Text made only of the characters cdataNeed accepts is stored as plain element
				// text; anything else, such as a space, quote, angle bracket or line break, goes
				// into a CDATA section.
				if (!cdataNeed ((string) value))
				{
					node.InnerText = (string)value;
				}
				else
				{
					// A CDATA section cannot contain "]]>", so each occurrence is replaced by
					// s_replaceCdata, and ReadData turns it back.
					node.AppendChild(node.OwnerDocument.CreateCDataSection (((string)value).Replace ("]]>", s_replaceCdata)));
				}
			
				return;
			}
			if (value is DateTime)
			{
				// "R" is the RFC1123 pattern; writing it with the invariant culture lets
				// ParseExact read it back with the same pattern and culture.
				node.InnerText = ((DateTime)value).ToString ("R", CultureInfo.InvariantCulture);
				return;
			}
			if (value is double)
			{
				// The invariant culture keeps the decimal separator a period whatever the
				// machine's locale, matching the Parse call in ReadData.
				node.InnerText = ((double)value).ToString (CultureInfo.InvariantCulture);
				return;
			}
			if (value is float)
			{
				node.InnerText = ((float)value).ToString (CultureInfo.InvariantCulture);
				return;
			}
			// Each byte becomes two uppercase hex characters, high nibble first, so the text is
			// twice as long as the array; an empty array gives empty text.
			if (value is byte[])
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder ();
				foreach (byte b in (byte[])value)
				{
					byte remaining = b;
					// remaining >> 4 yields the high nibble, then the shift by 4 moves the low
					// nibble up and the byte assignment drops the old high bits. For 0x3C the
					// first pass appends '3', remaining becomes 0xC0, and the second pass appends
					// 'C'.
					for (int k = 0; k < 2; remaining <<= 4, ++k)
					{
						switch (remaining >> 4)
						{
							case 0x0: sb.Append ('0'); break;
							case 0x1: sb.Append ('1'); break;
							case 0x2: sb.Append ('2'); break;
							case 0x3: sb.Append ('3'); break;
							case 0x4: sb.Append ('4'); break;
							case 0x5: sb.Append ('5'); break;
							case 0x6: sb.Append ('6'); break;
							case 0x7: sb.Append ('7'); break;
							case 0x8: sb.Append ('8'); break;
							case 0x9: sb.Append ('9'); break;
							case 0xA: sb.Append ('A'); break;
							case 0xB: sb.Append ('B'); break;
							case 0xC: sb.Append ('C'); break;
							case 0xD: sb.Append ('D'); break;
							case 0xE: sb.Append ('E'); break;
							case 0xF: sb.Append ('F'); break;

						}
					}
				}
				node.InnerText = sb.ToString ();
				return;
			}
			// Any other type, for example int or bool, is written with ToString, and ReadData
			// restores it through that type's static Parse.
			node.InnerText = value.ToString ();
		}

		/// <summary>
		/// Placeholder substituted for "]]&gt;" inside CDATA sections; WriteData and ReadData must
		/// use the same value.
		/// </summary>
		private const string s_replaceCdata = "{8BB2E14C-A37F-448b-BDF5-99228D7389E8}";
		
		/// <summary>
		/// Reads the data.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns></returns>
		public static object ReadData (XmlElement node)
		{
			string typeName = node.GetAttribute ("InnerType");
			if (typeName == "null")
			{
				return null;
			}
			
			// The stored name is a FullName without an assembly name, which Type.GetType resolves
			// only from the calling assembly and mscorlib; types from other assemblies need the
			// scan below.
			Type valueType = Type.GetType (typeName, false);

			if (valueType == null)
			{
				// Scans the assemblies already loaded in the current AppDomain and takes the first
				// one that defines the name; an assembly not yet loaded is not searched.
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies ();
				foreach (Assembly a in assemblies)
				{
					valueType = a.GetType (typeName, false);
					if (valueType != null)
					{
						break;
					}
				}				
			}
			
			if (valueType == null)
			{
				// This throw sits outside the try block, so it is not written to the debug output.
				throw new Exception ("Cannot find type '" + typeName + "'");
			}

			try
			{
				if (valueType == typeof (System.DBNull))
				{
					return DBNull.Value;
				}


				if (valueType == typeof (PropertyValue))
				{
					PropertyValue pv = new PropertyValue (null);
					pv.ReadXML (node);
					return pv;
				}
				if (valueType == typeof (string))
				{
					// A text node and a CDATA section are both a first child whose InnerText gives
					// the raw string; the replacement then restores any "]]>" that WriteData
					// substituted.
					if (node.FirstChild == null)
					{
						return node.InnerText;
					}
					else
					{
						return node.FirstChild.InnerText.Replace (s_replaceCdata, "]]>");
					}
				}			
				if (valueType == typeof (DateTime))
				{
					return DateTime.ParseExact (node.InnerText, "R", CultureInfo.InvariantCulture);
				}
				if (valueType == typeof (double))
				{
					return double.Parse (node.InnerText, CultureInfo.InvariantCulture);
				}
				if (valueType == typeof (float))
				{
					return float.Parse (node.InnerText, CultureInfo.InvariantCulture);
				}				
				// Enum.Parse accepts the member name that ToString wrote for the value.
				if (valueType.IsEnum)
				{
					return Enum.Parse (valueType, node.InnerText);
				}
				if (valueType == typeof (Guid))
				{
					return new Guid (node.InnerText);
				}
				if (valueType == typeof (IntPtr))
				{
					return new IntPtr (long.Parse (node.InnerText));
				}
				if (valueType == typeof (UIntPtr))
				{
					return new UIntPtr (ulong.Parse (node.InnerText));
				}
				if (valueType == typeof (byte[]))
				{
					// Decodes each pair of characters into one byte. Integer division ignores a
					// trailing odd character, and any character other than 0-9 and uppercase A-F
					// counts as nibble 0. For "3C", '3' is shifted to 0x30 and 'C' is ORed in as
					// 0x0C, giving 0x3C.
					string s = node.InnerText;
					byte[] ab = new Byte[s.Length / 2];
					for (int i = 0; i < ab.Length; ++i)
					{
						byte b = 0;
						for (int k = 0; k < 2; ++k)
						{
							char c = s[i * 2 + k];
							byte nibble = 0;
							switch (c)
							{
								case '0': nibble = 0; break;
								case '1': nibble = 1; break;
								case '2': nibble = 2; break;
								case '3': nibble = 3; break;
								case '4': nibble = 4; break;
								case '5': nibble = 5; break;
								case '6': nibble = 6; break;
								case '7': nibble = 7; break;
								case '8': nibble = 8; break;
								case '9': nibble = 9; break;
								case 'A': nibble = 10; break;
								case 'B': nibble = 11; break;
								case 'C': nibble = 12; break;
								case 'D': nibble = 13; break;
								case 'E': nibble = 14; break;
								case 'F': nibble = 15; break;
							}
							if (k == 0)
							{
								nibble <<= 4;
							}
							b |= nibble;
						}
						ab[i] = b;
					}
					return ab;
				}
				// Fallback for every remaining type: calls the type's public static Parse with the
				// trimmed text. A type without a matching Parse makes InvokeMember throw, and the
				// catch below logs that exception and rethrows it.
				return valueType.InvokeMember
					("Parse", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, new object[] {node.InnerText.Trim ()});
			}
			catch (Exception e)
			{
				// Writes the failure to the debug listeners, then "throw;" rethrows the original
				// exception with its stack trace.
				Debug.WriteLine ("***!!! XmlConverter.ReadData");
				Debug.WriteLine (e.ToString ());
				throw;
			}
		}

		/// <summary>
		/// Checks whether the value must be written as a CDATA section.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		private static bool cdataNeed (string value)
		{
			// Returns true at the first character outside digits, ASCII letters and the listed
			// punctuation; an empty string returns false.
			for (int i = 0; i < value.Length; ++i)
			{
				char c = value[i];
				if (c >= '0' && c <= '9')
					continue;
				if (c >= 'a' && c <= 'z')
					continue;
				if (c >= 'A' && c <= 'Z')
					continue;
				if (c == '_' || c == '=' || c == '+' || c == '-' ||
					c == ',' || c == '.' || c == ':' || c == ';' ||
					c == '(' || c == ')' ||
					c == '{' || c == '}' || c == '[' || c == ']' ||
					c == '!' || c == '?' ||
					c == '@' || c == '#' || c == '$' || c == '%' || 
					c == '^' || c == '*' || c == '&' || c == '|' ||
					c == '/' || c == '\\'
					)
				{
					continue;
				}				
				return true;
			}
			return false;
		}
	}
}

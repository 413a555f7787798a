using System;
using System.Xml;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// A property's value together with the text it is shown as (given, or made by a format
	/// delegate) and whether comparing it respects case.
	/// </summary>
	[Serializable]
	public class PropertyValue
	{
		private object m_value;
		private string m_text;
		private bool m_caseSensitive;

		public PropertyValue(object value) : this(value, (string)null)
		{
		}

		public PropertyValue(object value, PropertyFormatDelegate format)
			: this(value, format == null ? null : format(value))
		{
		}

		public PropertyValue(object value, string text)
		{
			m_value = value;
			m_text = text;
		}

		public object Value
		{
			get { return m_value; }
		}

		/// <summary>
		/// The shown text: the given or formatted text, else the value's own text (empty for null
		/// and DBNull).
		/// </summary>
		public string Text
		{
			get
			{
				if (m_text != null)
					return m_text;
				if (m_value == null || m_value is DBNull)
					return string.Empty;
				return m_value.ToString();
			}
		}

		public bool CaseSensitive
		{
			get { return m_caseSensitive; }
			set { m_caseSensitive = value; }
		}

		public override string ToString()
		{
			return Text;
		}

		public void WriteXML(XmlElement element)
		{
			if (m_caseSensitive)
				element.SetAttribute("CaseSensitive", m_caseSensitive.ToString());
			XmlElement value = element.OwnerDocument.CreateElement("Value");
			XmlConverter.WriteData(value, m_value);
			element.AppendChild(value);
			if (m_text != null)
			{
				XmlElement text = element.OwnerDocument.CreateElement("Text");
				XmlConverter.WriteData(text, m_text);
				element.AppendChild(text);
			}
		}

		public void ReadXML(XmlElement element)
		{
			m_caseSensitive = element.GetAttributeNode("CaseSensitive") != null && bool.Parse(element.GetAttribute("CaseSensitive"));
			XmlElement value = element.SelectSingleNode("Value") as XmlElement;
			m_value = value == null ? null : XmlConverter.ReadData(value);
			XmlElement text = element.SelectSingleNode("Text") as XmlElement;
			m_text = text == null ? null : (string)XmlConverter.ReadData(text);
		}
	}
}

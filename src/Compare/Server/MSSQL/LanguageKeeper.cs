/*
 * Holds one process-wide stream in a static field; the setter ignores null or zero-length streams,
 * so the last non-empty one stays.
 */
using System.IO;
using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL
{
	public class LanguageKeeper
	{
		private static Stream m_lang;

		public static Stream Lang
		{
			set { if ((value != null) && (value.Length > 0)) m_lang = value; }
			get { return m_lang; }
		}
	}
}

using System;

namespace Quest.DBAdmin.CnS.Common
{
	public delegate void HelpEventHandlerAdv(object sender, HelpEventArgsAdv e);

	/// <summary>
	/// Asks the host to show a help topic, given as a page path inside the help file, for example
	/// "/Server_Compare/Create_Snapshot.htm".
	/// </summary>
	public class HelpEventArgsAdv : EventArgs
	{
		private readonly string m_helpPage;

		public HelpEventArgsAdv(string helpPage)
		{
			m_helpPage = helpPage;
		}

		public string HelpPage
		{
			get { return m_helpPage; }
		}
	}
}

using System;

namespace Quest.DBAdmin.CnS.Common
{
	public delegate void ScriptGeneratedEventHandler(object sender, ScriptGeneratedEventArgs e);

	/// <summary>
	/// Hands a generated synchronization script and the connection of the server it targets to a
	/// host program. A handler that takes the script over sets Handled.
	/// </summary>
	public class ScriptGeneratedEventArgs : EventArgs
	{
		private readonly string m_script;
		private readonly ConnectParams m_connectParams;
		private bool m_handled;

		public ScriptGeneratedEventArgs(string script, ConnectParams connectParams)
		{
			m_script = script;
			m_connectParams = connectParams;
		}

		public string Script
		{
			get { return m_script; }
		}

		public ConnectParams ConnectParams
		{
			get { return m_connectParams; }
		}

		public bool Handled
		{
			get { return m_handled; }
			set { m_handled = value; }
		}
	}
}

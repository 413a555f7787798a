namespace Quest.DBAdmin.CnS.Common
{
	/// <summary>
	/// The parameters needed to connect to a SQL Server: server, database and either Windows
	/// authentication or a login and password. Strings start empty, never null.
	/// </summary>
	public class ConnectParams
	{
		private string m_server = string.Empty;
		private string m_database = string.Empty;
		private bool m_ntAuth;
		private string m_login = string.Empty;
		private string m_password = string.Empty;

		public string Server
		{
			get { return m_server; }
			set { m_server = value ?? string.Empty; }
		}

		public string Database
		{
			get { return m_database; }
			set { m_database = value ?? string.Empty; }
		}

		/// <summary>
		/// True for Windows authentication; Login and Password are then not used.
		/// </summary>
		public bool NTAuth
		{
			get { return m_ntAuth; }
			set { m_ntAuth = value; }
		}

		public string Login
		{
			get { return m_login; }
			set { m_login = value ?? string.Empty; }
		}

		public string Password
		{
			get { return m_password; }
			set { m_password = value ?? string.Empty; }
		}
	}
}

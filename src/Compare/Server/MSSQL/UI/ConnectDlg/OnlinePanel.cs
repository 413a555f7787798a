/*
 * Edits one live-server connection as a ConnectParams, offering recent servers as auto-completion
 * and allowing login fields only under SQL Server authentication; setConnectParams fills the
 * controls and getConnectParams reads them back.
 */
using System;
using System.Windows.Forms;
using Quest.DBAdmin.CnS.Common;

namespace Quest.Compare.Server.MSSQL.UI.ConnectDlg
{
	/// <summary>
	/// Connection to a live server: server name (with the servers used lately), Windows or SQL
	/// Server authentication, login and password.
	/// </summary>
	public class OnlinePanel : System.Windows.Forms.UserControl
	{
		internal System.Windows.Forms.TextBox m_txtServerName;
		internal System.Windows.Forms.TextBox m_txtLogin;
		private System.Windows.Forms.TextBox m_txtPassword;
		private System.Windows.Forms.Label m_labelServer;
		private System.Windows.Forms.Label m_labelLogin;
		private System.Windows.Forms.Label m_labelPassword;
		private System.Windows.Forms.RadioButton m_radioWindows;
		private System.Windows.Forms.RadioButton m_radioSql;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Database of the last setConnectParams, handed back unchanged by getConnectParams because
		/// no control shows it.
		/// </summary>
		private string m_database = string.Empty;

		/// <summary>
		/// Raised on every change of the server text, whether typed or set from code.
		/// </summary>
		public event EventHandler ServerChanged;

		#region Properties
		public string ServerName
		{
			get { return m_txtServerName.Text; }
			set { m_txtServerName.Text = value; }
		}
		#endregion

		public OnlinePanel()
		{
			InitializeComponent();
			// Read once here, so servers added later appear only in a newly created panel.
			m_txtServerName.AutoCompleteCustomSource.AddRange(Settings.RecentServers);
			// Neither radio button starts checked, so login and password start disabled until one
			// is chosen.
			invalidateAuthentication();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Layout
		private void InitializeComponent()
		{
			this.m_labelServer = new System.Windows.Forms.Label();
			this.m_txtServerName = new System.Windows.Forms.TextBox();
			this.m_radioWindows = new System.Windows.Forms.RadioButton();
			this.m_radioSql = new System.Windows.Forms.RadioButton();
			this.m_labelLogin = new System.Windows.Forms.Label();
			this.m_txtLogin = new System.Windows.Forms.TextBox();
			this.m_labelPassword = new System.Windows.Forms.Label();
			this.m_txtPassword = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_labelServer
			// 
			this.m_labelServer.Location = new System.Drawing.Point(0, 4);
			this.m_labelServer.Name = "m_labelServer";
			this.m_labelServer.Size = new System.Drawing.Size(90, 16);
			this.m_labelServer.TabIndex = 0;
			this.m_labelServer.Text = "&Server name:";
			// 
			// m_txtServerName
			// 
			this.m_txtServerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_txtServerName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.m_txtServerName.AutoCompleteSource = AutoCompleteSource.CustomSource;
			this.m_txtServerName.Location = new System.Drawing.Point(96, 2);
			this.m_txtServerName.Name = "m_txtServerName";
			this.m_txtServerName.Size = new System.Drawing.Size(320, 20);
			this.m_txtServerName.TabIndex = 1;
			this.m_txtServerName.TextChanged += new System.EventHandler(this.m_txtServerName_TextChanged);
			// 
			// m_radioWindows
			// 
			this.m_radioWindows.Location = new System.Drawing.Point(0, 32);
			this.m_radioWindows.Name = "m_radioWindows";
			this.m_radioWindows.Size = new System.Drawing.Size(300, 20);
			this.m_radioWindows.TabIndex = 2;
			this.m_radioWindows.Text = "&Windows authentication";
			this.m_radioWindows.CheckedChanged += new System.EventHandler(this.m_radio_CheckedChanged);
			// 
			// m_radioSql
			// 
			this.m_radioSql.Location = new System.Drawing.Point(0, 54);
			this.m_radioSql.Name = "m_radioSql";
			this.m_radioSql.Size = new System.Drawing.Size(300, 20);
			this.m_radioSql.TabIndex = 3;
			this.m_radioSql.Text = "S&QL Server authentication";
			this.m_radioSql.CheckedChanged += new System.EventHandler(this.m_radio_CheckedChanged);
			// 
			// m_labelLogin
			// 
			this.m_labelLogin.Location = new System.Drawing.Point(16, 82);
			this.m_labelLogin.Name = "m_labelLogin";
			this.m_labelLogin.Size = new System.Drawing.Size(74, 16);
			this.m_labelLogin.TabIndex = 4;
			this.m_labelLogin.Text = "&Login:";
			// 
			// m_txtLogin
			// 
			this.m_txtLogin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_txtLogin.Location = new System.Drawing.Point(96, 80);
			this.m_txtLogin.Name = "m_txtLogin";
			this.m_txtLogin.Size = new System.Drawing.Size(320, 20);
			this.m_txtLogin.TabIndex = 5;
			// 
			// m_labelPassword
			// 
			this.m_labelPassword.Location = new System.Drawing.Point(16, 108);
			this.m_labelPassword.Name = "m_labelPassword";
			this.m_labelPassword.Size = new System.Drawing.Size(74, 16);
			this.m_labelPassword.TabIndex = 6;
			this.m_labelPassword.Text = "&Password:";
			// 
			// m_txtPassword
			// 
			this.m_txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.m_txtPassword.Location = new System.Drawing.Point(96, 106);
			this.m_txtPassword.Name = "m_txtPassword";
			this.m_txtPassword.PasswordChar = '*';
			this.m_txtPassword.Size = new System.Drawing.Size(320, 20);
			this.m_txtPassword.TabIndex = 7;
			// 
			// OnlinePanel
			// 
			this.Controls.Add(this.m_labelServer);
			this.Controls.Add(this.m_txtServerName);
			this.Controls.Add(this.m_radioWindows);
			this.Controls.Add(this.m_radioSql);
			this.Controls.Add(this.m_labelLogin);
			this.Controls.Add(this.m_txtLogin);
			this.Controls.Add(this.m_labelPassword);
			this.Controls.Add(this.m_txtPassword);
			this.Name = "OnlinePanel";
			this.Size = new System.Drawing.Size(421, 144);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The connection the panel shows.
		/// </summary>
		public ConnectParams getConnectParams()
		{
			ConnectParams connectParams = new ConnectParams();
			// Only the server name is trimmed; login and password go out as typed, and NTAuth is
			// false when neither radio is checked.
			connectParams.Server = m_txtServerName.Text.Trim();
			connectParams.Database = m_database;
			connectParams.NTAuth = m_radioWindows.Checked;
			connectParams.Login = m_txtLogin.Text;
			connectParams.Password = m_txtPassword.Text;
			return connectParams;
		}

		public void setConnectParams(ConnectParams connectParams)
		{
			m_txtServerName.Text = connectParams.Server;
			m_database = connectParams.Database;
			m_radioWindows.Checked = connectParams.NTAuth;
			m_radioSql.Checked = !connectParams.NTAuth;
			m_txtLogin.Text = connectParams.Login;
			m_txtPassword.Text = connectParams.Password;
			// Called directly because CheckedChanged does not fire when the radios already held
			// these values.
			invalidateAuthentication();
		}

		private void invalidateAuthentication()
		{
			m_txtLogin.Enabled = m_radioSql.Checked;
			m_txtPassword.Enabled = m_radioSql.Checked;
		}

		private void m_radio_CheckedChanged(object sender, EventArgs e)
		{
			invalidateAuthentication();
		}

		private void m_txtServerName_TextChanged(object sender, EventArgs e)
		{
			if (ServerChanged != null)
				ServerChanged(this, EventArgs.Empty);
		}
	}
}

/*
 * Hosts a choice between an offline snapshot file and an online server connection, showing one of
 * two stacked panels in a group box. The constructor builds the designer controls, adds the
 * offline panel in code and starts in online mode. A caller assigns ConnectionOption, calls Init
 * to copy those options into the panels, and later calls Save. Save validates the chosen mode,
 * writes the values back into the same options object and then calls the options' own Test. The
 * two radio buttons share one handler that swaps the front panel and the tab stops.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Compare.Server.MSSQL.PL.Components;

namespace Quest.Compare.Server.MSSQL.UI.ConnectDlg
{
    public class ConnectControl : System.Windows.Forms.UserControl
    {
        #region att
        private System.Windows.Forms.GroupBox m_groupBox;
        private System.Windows.Forms.RadioButton m_radioOffline;
        private System.Windows.Forms.RadioButton m_radioOnline;
        private System.ComponentModel.Container components = null;
        private OnlinePanel m_onLinePanel;
        /// <summary>
        /// Not created by InitializeComponent; MyInitialize builds it and stacks it in m_pnl2 with
        /// the online panel, and the radio handler decides which of the two is in front.
        /// </summary>
        private OfflinePanel m_offLinePanel;
        private System.Windows.Forms.Panel m_pnl;
        private System.Windows.Forms.Panel m_pnl2;
        /// <summary>
        /// Status label that is visible only while testConnection runs.
        /// </summary>
        private System.Windows.Forms.Label m_lblInfo;
        /// <summary>
        /// Holds the settings that Init reads into the panels and Save writes back; it must be
        /// assigned through ConnectionOption before either is called, because both use it directly.
        /// </summary>
        private ConnectionOptions m_connectOptions;
        #endregion

        #region methods
        public ConnectControl()
        {
            InitializeComponent();
            // MyInitialize must follow InitializeComponent, because it adds the offline panel to
            // m_pnl2 and copies the online panel's bounds, and both are created there.
            MyInitialize();

            if (!DesignMode)
            {
                ResourceInit();
            }
        }

        /// <summary>
        /// Replaces the designer's radio captions with resource strings.
        /// </summary>
        private void ResourceInit()
        {
            m_radioOffline.Text = Settings.GetResString("frmBiRadioSnap0");
            m_radioOnline.Text = Settings.GetResString("frmBiRadioSnap1");
        }

        #region Properties
        public string Caption
        {
            get
            {
                return m_groupBox.Text;
            }
            set
            {
                m_groupBox.Text = value;
            }
        }

        /// <summary>
        /// Reads and writes the offline panel's browse button directly.
        /// </summary>
        public string BtnBrowseText
        {
            get
            {
                return m_offLinePanel.m_btnBrowse.Text;
            }
            set
            {
                m_offLinePanel.m_btnBrowse.Text = value;
            }
        }

        public ConnectionOptions ConnectionOption
        {
            get
            {
                return m_connectOptions;
            }
            set
            {
                m_connectOptions = value;
            }
        }
        #endregion

        /// <summary>
        /// With snapshots disabled, the radios are hidden and disabled and online mode is forced:
        /// FromSnapshot true with enableSnapshot false gives offline unchecked and online checked.
        /// Both panels are filled whichever mode is selected.
        /// </summary>
        public void Init(bool enableSnapshot)
        {
            m_radioOffline.Checked = m_connectOptions.FromSnapshot && enableSnapshot;
            m_radioOnline.Checked = !(m_connectOptions.FromSnapshot && enableSnapshot);

            m_radioOffline.Enabled = enableSnapshot;
            m_radioOnline.Enabled = enableSnapshot;
            m_radioOffline.Visible = enableSnapshot;
            m_radioOnline.Visible = enableSnapshot;

            m_offLinePanel.m_txtPath.Text = m_connectOptions.FileName;
            // The online panel takes its values as a ConnectParams object, so the server,
            // database, authentication mode, login and password are copied into a new one.
            Quest.DBAdmin.CnS.Common.ConnectParams connectParams = new Quest.DBAdmin.CnS.Common.ConnectParams();
            connectParams.Server = m_connectOptions.ServerName;
            connectParams.Database = m_connectOptions.SelectedDB;
            connectParams.NTAuth = m_connectOptions.WindowsAuthentication;
            connectParams.Login = m_connectOptions.UserName;
            connectParams.Password = m_connectOptions.Password;
            m_onLinePanel.setConnectParams(connectParams);
        }

        /// <summary>
        /// Returns false, and the user can correct the input, when a required field is empty or the
        /// test throws. FromSnapshot is written first so testConnection checks the mode just
        /// chosen.
        /// </summary>
        public bool Save()
        {
            m_connectOptions.FromSnapshot = m_radioOffline.Checked;

            if (m_radioOffline.Checked)
            {
                // An empty path stops here and moves focus to the browse button, not the text box.
                if (m_offLinePanel.m_txtPath.Text.Length == 0)
                {
                    MessageBoxShow("File name is required");
                    m_offLinePanel.m_btnBrowse.Select();
                    m_offLinePanel.m_btnBrowse.Focus();
                    return false;
                }

                m_connectOptions.FileName = m_offLinePanel.m_txtPath.Text;
            }
            else
            {

                Quest.DBAdmin.CnS.Common.ConnectParams connectParams = m_onLinePanel.getConnectParams();
                // A server name made only of whitespace counts as empty because of Trim.
                if (connectParams.Server.Trim() == String.Empty)
                {
                    MessageBoxShow("Server name is required");
                    m_onLinePanel.m_txtServerName.Select();
                    m_onLinePanel.m_txtServerName.Focus();

                    return false;
                }

                // A login is required only for SQL authentication; with NTAuth set, a blank login
                // passes.
                if (!connectParams.NTAuth && connectParams.Login.Trim() == String.Empty)
                {
                    MessageBoxShow("Login name is required");
                    m_onLinePanel.m_txtLogin.Select();
                    m_onLinePanel.m_txtLogin.Focus();

                    return false;
                }

                m_connectOptions.ServerName = connectParams.Server;
                m_connectOptions.UserName = connectParams.Login;
                m_connectOptions.Password = connectParams.Password;
                m_connectOptions.WindowsAuthentication = connectParams.NTAuth;
                // The server is added to the recent list before the connection test, so it is
                // recorded even when the test then fails.
                Settings.AddRecentServer(connectParams);
            }

            if (!testConnection())
            {
                return false;
            }

            return true;
        }

        void MessageBoxShow(string Error)
        {
            MessageBox.Show(this,Error, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Setting m_radioOnline.Checked raises CheckedChanged, so the shared handler already sets
        /// the tab stops for online mode; the explicit BringToFront repeats the choice of front
        /// panel.
        /// </summary>
        private void MyInitialize()
        {	// m_offLinePanel init
            m_offLinePanel = new OfflinePanel();
            m_pnl2.Controls.Add(m_offLinePanel);
            m_offLinePanel.Dock = DockStyle.Fill;
            m_offLinePanel.Location = new System.Drawing.Point(m_onLinePanel.Location.X, m_onLinePanel.Location.Y);
            m_offLinePanel.Size = new System.Drawing.Size(m_onLinePanel.Size.Width, m_onLinePanel.Size.Height);

            m_radioOnline.Checked = true;
            m_onLinePanel.BringToFront();
        }

        /// <summary>
        /// Runs ConnectionOptions.Test for either mode and turns any exception into an error box
        /// titled with Caption, returning false; the status label is hidden on both paths.
        /// </summary>
        private bool testConnection()
        {
            try
            {
                if (m_connectOptions.FromSnapshot)
                {
                    m_lblInfo.Text = "Test snapshot file ...";
                    m_lblInfo.Visible = true;
                    // Refresh paints the label now, because Test runs on the UI thread and nothing
                    // would repaint until it returns.
                    this.Refresh();

                    m_connectOptions.Test();
                }
                else
                {
                    m_lblInfo.Text = "Test connection ...";
                    m_lblInfo.Visible = true;
                    this.Refresh();

                    m_connectOptions.Test();
                }
            }
            catch (Exception ex)
            {
                m_lblInfo.Visible = false;
                MessageBox.Show(this, ex.Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Focus();

                return false;
            }
            m_lblInfo.Visible = false;

            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_groupBox = new System.Windows.Forms.GroupBox();
            this.m_pnl = new System.Windows.Forms.Panel();
            this.m_pnl2 = new System.Windows.Forms.Panel();
            this.m_onLinePanel = new OnlinePanel();
            this.m_radioOnline = new System.Windows.Forms.RadioButton();
            this.m_radioOffline = new System.Windows.Forms.RadioButton();
            this.m_lblInfo = new System.Windows.Forms.Label();
            this.m_groupBox.SuspendLayout();
            this.m_pnl.SuspendLayout();
            this.m_pnl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupBox
            // 
            this.m_groupBox.Controls.Add(this.m_pnl);
            this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBox.Location = new System.Drawing.Point(11, 11);
            this.m_groupBox.Name = "m_groupBox";
            this.m_groupBox.Size = new System.Drawing.Size(449, 226);
            this.m_groupBox.TabIndex = 0;
            this.m_groupBox.TabStop = false;
            this.m_groupBox.Text = "Connection1";
            this.m_groupBox.Enter += new System.EventHandler(this.m_groupBox_Enter);
            // 
            // m_pnl
            // 
            this.m_pnl.Controls.Add(this.m_pnl2);
            this.m_pnl.Controls.Add(this.m_radioOnline);
            this.m_pnl.Controls.Add(this.m_radioOffline);
            this.m_pnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnl.DockPadding.Left = 11;
            this.m_pnl.DockPadding.Top = 6;
            this.m_pnl.Location = new System.Drawing.Point(3, 16);
            this.m_pnl.Name = "m_pnl";
            this.m_pnl.Size = new System.Drawing.Size(443, 207);
            this.m_pnl.TabIndex = 3;
            // 
            // m_pnl2
            // 
            this.m_pnl2.Controls.Add(this.m_onLinePanel);
            this.m_pnl2.Controls.Add(this.m_lblInfo);
            this.m_pnl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnl2.DockPadding.Left = 11;
            this.m_pnl2.DockPadding.Top = 5;
            this.m_pnl2.Location = new System.Drawing.Point(11, 42);
            this.m_pnl2.Name = "m_pnl2";
            this.m_pnl2.Size = new System.Drawing.Size(432, 165);
            this.m_pnl2.TabIndex = 3;
            // 
            // m_onLinePanel
            // 
            this.m_onLinePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_onLinePanel.Location = new System.Drawing.Point(11, 5);
            this.m_onLinePanel.Name = "m_onLinePanel";
            this.m_onLinePanel.ServerName = "";
            this.m_onLinePanel.Size = new System.Drawing.Size(421, 144);
            this.m_onLinePanel.TabIndex = 2;
            // 
            // m_radioOnline
            // 
            this.m_radioOnline.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_radioOnline.Location = new System.Drawing.Point(11, 22);
            this.m_radioOnline.Name = "m_radioOnline";
            this.m_radioOnline.Size = new System.Drawing.Size(432, 20);
            this.m_radioOnline.TabIndex = 1;
            this.m_radioOnline.Text = "O&nline snapshot";
            this.m_radioOnline.CheckedChanged += new System.EventHandler(this.m_radioOffline_CheckedChanged);
            // 
            // m_radioOffline
            // 
            this.m_radioOffline.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_radioOffline.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_radioOffline.Location = new System.Drawing.Point(11, 6);
            this.m_radioOffline.Name = "m_radioOffline";
            this.m_radioOffline.Size = new System.Drawing.Size(432, 16);
            this.m_radioOffline.TabIndex = 0;
            this.m_radioOffline.Text = "O&ffline snapshot";
            this.m_radioOffline.CheckedChanged += new System.EventHandler(this.m_radioOffline_CheckedChanged);
            // 
            // m_lblInfo
            // 
            this.m_lblInfo.AutoSize = true;
            this.m_lblInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_lblInfo.Location = new System.Drawing.Point(11, 149);
            this.m_lblInfo.Name = "m_lblInfo";
            this.m_lblInfo.Size = new System.Drawing.Size(94, 16);
            this.m_lblInfo.TabIndex = 3;
            this.m_lblInfo.Text = "Test connection...";
            this.m_lblInfo.Visible = false;
            // 
            // ConnectControl
            // 
            this.Controls.Add(this.m_groupBox);
            this.DockPadding.Bottom = 11;
            this.DockPadding.Left = 11;
            this.DockPadding.Top = 11;
            this.Name = "ConnectControl";
            this.Size = new System.Drawing.Size(460, 248);
            this.m_groupBox.ResumeLayout(false);
            this.m_pnl.ResumeLayout(false);
            this.m_pnl2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion



        #region Events
        /// <summary>
        /// Wired to both radio buttons, so it runs on every change; only the offline button's
        /// checked state decides which panel is in front and which one takes the tab stop.
        /// </summary>
        private void m_radioOffline_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_radioOffline.Checked)
            {
                m_offLinePanel.BringToFront();
                m_onLinePanel.TabStop = false;
                m_offLinePanel.TabStop = true;

            }
            else
            {
                m_onLinePanel.TabStop = true;
                m_offLinePanel.TabStop = false;
                m_onLinePanel.BringToFront();
            }
        }

        private void m_groupBox_Enter(object sender, System.EventArgs e)
        {

        }
        #endregion
    }
}

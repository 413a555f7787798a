/*
 * Dialog for creating a server snapshot: the user either picks one of the project's servers or
 * enters a new connection, then chooses a target file path. The constructor builds and localizes
 * the controls, fills the server list and sets the OK state. Assigning Data rebuilds the list. A
 * default file name built from the chosen server and a timestamp follows the server choice until
 * the path text stops matching it. OK validates everything, and for a new connection tests it,
 * before closing; callers then read Server, ConnectionOptions and FileName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL.PL.Components;
using System.IO;
using Quest.DBAdmin.CnS.Common;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	public class SnapshotDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_lblFile;
		private System.Windows.Forms.SaveFileDialog m_saveFileDialog;
		private System.Windows.Forms.Label m_lblServer;
		private System.Windows.Forms.PictureBox m_pictureBox;
		private System.Windows.Forms.Label lbl1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ComboBox m_comboServer;
		private System.Windows.Forms.TextBox m_boxFile;
		private System.Windows.Forms.Button m_btnBrowse;
		private System.Windows.Forms.RadioButton m_radioExists;
		private System.Windows.Forms.RadioButton m_radioNew;
        private Quest.Compare.Server.MSSQL.UI.ConnectDlg.OnlinePanel m_controlServer;
		private System.Windows.Forms.TabControl m_tabControl;
		private System.Windows.Forms.TabPage m_tabGeneral;
		private System.Windows.Forms.TabPage m_tabExplain;
		private System.Windows.Forms.TextBox m_txtExplain;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblExplain;
        private System.Windows.Forms.Label SnapshotlblTop;
        private System.Windows.Forms.Label lblPathSnapshot;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ProjectData m_data;
		/// <summary>
		/// One shared instance: the ConnectionOptions getter overwrites its ConnectParams from the
		/// panel on every read and returns this same object.
		/// </summary>
		private Quest.Compare.Server.MSSQL.PL.Components.ConnectionOptions m_connOptions = new Quest.Compare.Server.MSSQL.PL.Components.ConnectionOptions();
		/// <summary>
		/// Starts true and turns false once the path text differs from the computed default; no
		/// code here sets it back to true, so auto-naming stops for the life of the dialog.
		/// </summary>
		private bool m_isFileNameDefault = true;
        public SnapshotDialog()
        {
            InitializeComponent();
            SetStyleForButtons(this);
            // Must run before initializeData, because the default file name appends
            // m_saveFileDialog.DefaultExt, which is set here.
            initializeResouce();
            initializeData();
            invalidateButtons();
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SnapshotDialog));
            this.m_lblServer = new System.Windows.Forms.Label();
            this.m_lblFile = new System.Windows.Forms.Label();
            this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.SnapshotlblTop = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.m_comboServer = new System.Windows.Forms.ComboBox();
            this.m_boxFile = new System.Windows.Forms.TextBox();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.lblPathSnapshot = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.m_radioExists = new System.Windows.Forms.RadioButton();
            this.m_radioNew = new System.Windows.Forms.RadioButton();
            this.m_controlServer = new Quest.Compare.Server.MSSQL.UI.ConnectDlg.OnlinePanel();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_tabGeneral = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.m_tabExplain = new System.Windows.Forms.TabPage();
            this.m_txtExplain = new System.Windows.Forms.TextBox();
            this.lblExplain = new System.Windows.Forms.Label();
            this.m_tabControl.SuspendLayout();
            this.m_tabGeneral.SuspendLayout();
            this.m_tabExplain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblServer
            // 
            this.m_lblServer.AutoSize = true;
            this.m_lblServer.Location = new System.Drawing.Point(27, 21);
            this.m_lblServer.Name = "m_lblServer";
            this.m_lblServer.Size = new System.Drawing.Size(200, 16);
            this.m_lblServer.TabIndex = 0;
            this.m_lblServer.Text = "Please, choose the server for snapshot";
            // 
            // m_lblFile
            // 
            this.m_lblFile.AutoSize = true;
            this.m_lblFile.Location = new System.Drawing.Point(27, 70);
            this.m_lblFile.Name = "m_lblFile";
            this.m_lblFile.Size = new System.Drawing.Size(193, 16);
            this.m_lblFile.TabIndex = 2;
            this.m_lblFile.Text = "Please, specify a location of snapshot";
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.Image")));
            this.m_pictureBox.Location = new System.Drawing.Point(12, 12);
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.Size = new System.Drawing.Size(48, 40);
            this.m_pictureBox.TabIndex = 0;
            this.m_pictureBox.TabStop = false;
            // 
            // SnapshotlblTop
            // 
            this.SnapshotlblTop.Location = new System.Drawing.Point(72, 16);
            this.SnapshotlblTop.Name = "SnapshotlblTop";
            this.SnapshotlblTop.Size = new System.Drawing.Size(260, 32);
            this.SnapshotlblTop.TabIndex = 1;
            this.SnapshotlblTop.Text = "Select a server and directory where the snapshot will be saved. ";
            // 
            // lbl1
            // 
            this.lbl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl1.Location = new System.Drawing.Point(11, 56);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(352, 2);
            this.lbl1.TabIndex = 2;
            // 
            // m_comboServer
            // 
            this.m_comboServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboServer.Location = new System.Drawing.Point(32, 84);
            this.m_comboServer.Name = "m_comboServer";
            this.m_comboServer.Size = new System.Drawing.Size(334, 21);
            this.m_comboServer.TabIndex = 1;
            this.m_comboServer.SelectedIndexChanged += new System.EventHandler(this.m_comboServer_SelectedIndexChanged);
            // 
            // m_boxFile
            // 
            this.m_boxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_boxFile.Location = new System.Drawing.Point(12, 292);
            this.m_boxFile.Name = "m_boxFile";
            this.m_boxFile.Size = new System.Drawing.Size(355, 20);
            this.m_boxFile.TabIndex = 4;
            this.m_boxFile.Text = "";
            this.m_boxFile.TextChanged += new System.EventHandler(this.m_boxFile_TextChanged);
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnBrowse.Location = new System.Drawing.Point(290, 316);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(78, 22);
            this.m_btnBrowse.TabIndex = 5;
            this.m_btnBrowse.Text = "&Browse...";
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // lblPathSnapshot
            // 
            this.lblPathSnapshot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPathSnapshot.Location = new System.Drawing.Point(12, 272);
            this.lblPathSnapshot.Name = "lblPathSnapshot";
            this.lblPathSnapshot.Size = new System.Drawing.Size(204, 15);
            this.lblPathSnapshot.TabIndex = 8;
            this.lblPathSnapshot.Text = "Specify a path for the snapshot:";
            this.lblPathSnapshot.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(312, 389);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(229, 389);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(78, 22);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // m_radioExists
            // 
            this.m_radioExists.Location = new System.Drawing.Point(12, 64);
            this.m_radioExists.Name = "m_radioExists";
            this.m_radioExists.Size = new System.Drawing.Size(313, 16);
            this.m_radioExists.TabIndex = 0;
            this.m_radioExists.Text = "E&xisting servers";
            this.m_radioExists.CheckedChanged += new System.EventHandler(this.m_radioChanged);
            // 
            // m_radioNew
            // 
            this.m_radioNew.Location = new System.Drawing.Point(12, 112);
            this.m_radioNew.Name = "m_radioNew";
            this.m_radioNew.Size = new System.Drawing.Size(313, 16);
            this.m_radioNew.TabIndex = 2;
            this.m_radioNew.Text = "Server &connection";
            this.m_radioNew.CheckedChanged += new System.EventHandler(this.m_radioChanged);
            // 
            // m_controlServer
            // 
            this.m_controlServer.Location = new System.Drawing.Point(32, 132);
            this.m_controlServer.Name = "m_controlServer";
            this.m_controlServer.ServerName = "";
            this.m_controlServer.Size = new System.Drawing.Size(336, 120);
            this.m_controlServer.TabIndex = 3;
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.m_tabGeneral);
            this.m_tabControl.Controls.Add(this.m_tabExplain);
            this.m_tabControl.Location = new System.Drawing.Point(6, 8);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(386, 369);
            this.m_tabControl.TabIndex = 15;
            // 
            // m_tabGeneral
            // 
            this.m_tabGeneral.Controls.Add(this.label3);
            this.m_tabGeneral.Controls.Add(this.m_pictureBox);
            this.m_tabGeneral.Controls.Add(this.SnapshotlblTop);
            this.m_tabGeneral.Controls.Add(this.lbl1);
            this.m_tabGeneral.Controls.Add(this.m_radioExists);
            this.m_tabGeneral.Controls.Add(this.m_comboServer);
            this.m_tabGeneral.Controls.Add(this.m_radioNew);
            this.m_tabGeneral.Controls.Add(this.m_controlServer);
            this.m_tabGeneral.Controls.Add(this.lblPathSnapshot);
            this.m_tabGeneral.Controls.Add(this.m_boxFile);
            this.m_tabGeneral.Controls.Add(this.m_btnBrowse);
            this.m_tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.m_tabGeneral.Name = "m_tabGeneral";
            this.m_tabGeneral.Size = new System.Drawing.Size(378, 343);
            this.m_tabGeneral.TabIndex = 0;
            this.m_tabGeneral.Text = "General";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Location = new System.Drawing.Point(11, 260);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(352, 2);
            this.label3.TabIndex = 15;
            // 
            // m_tabExplain
            // 
            this.m_tabExplain.Controls.Add(this.m_txtExplain);
            this.m_tabExplain.Controls.Add(this.lblExplain);
            this.m_tabExplain.Location = new System.Drawing.Point(4, 22);
            this.m_tabExplain.Name = "m_tabExplain";
            this.m_tabExplain.Size = new System.Drawing.Size(378, 343);
            this.m_tabExplain.TabIndex = 1;
            this.m_tabExplain.Text = "Explain";
            // 
            // m_txtExplain
            // 
            this.m_txtExplain.Location = new System.Drawing.Point(12, 32);
            this.m_txtExplain.Multiline = true;
            this.m_txtExplain.Name = "m_txtExplain";
            this.m_txtExplain.ReadOnly = true;
            this.m_txtExplain.Size = new System.Drawing.Size(356, 300);
            this.m_txtExplain.TabIndex = 4;
            this.m_txtExplain.Text = "";
            // 
            // lblExplain
            // 
            this.lblExplain.Location = new System.Drawing.Point(12, 12);
            this.lblExplain.Name = "lblExplain";
            this.lblExplain.Size = new System.Drawing.Size(260, 16);
            this.lblExplain.TabIndex = 2;
            this.lblExplain.Text = "Offline server snapshot.";
            // 
            // SnapshotDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(397, 421);
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SnapshotDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Snapshot";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SnapshotDialog_KeyDown);
            this.m_tabControl.ResumeLayout(false);
            this.m_tabGeneral.ResumeLayout(false);
            this.m_tabExplain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Resource region
        private void initializeResouce()
        {
            // Any exception from a resource lookup is swallowed, so the assignments after the
            // failing key are skipped and those controls keep their designer text.
            try
            {
                btnCancel.Text = Settings.GetResString("btnCancel");
                btnOk.Text = Settings.GetResString("btnOK");
                m_saveFileDialog.DefaultExt = Settings.GetResString("snapshotFileExt");
                m_saveFileDialog.Filter = Settings.GetResString("snapshotFileFilter");
                m_saveFileDialog.FilterIndex = 0;
                m_saveFileDialog.Title = Settings.GetResString("SnapshotDialog_BrowseDialogTitle");
                m_txtExplain.Text = Settings.GetResString("m_txtExplain");
                lblExplain.Text = Settings.GetResString("lblExplain");
                m_btnBrowse.Text = Settings.GetResString("btnBrowse");
                lblPathSnapshot.Text = Settings.GetResString("m_labelDescription");
                m_radioExists.Text = Settings.GetResString("m_ExistingServers");
                m_radioNew.Text = Settings.GetResString("m_SelectServer");
                this.Text = Settings.GetResString("Create_Snapshot");
                m_tabGeneral.Text = Settings.GetResString("lblGeneral");
                m_tabExplain.Text = Settings.GetResString("tabExplain");
                SnapshotlblTop.Text = Settings.GetResString("SnapshotlblTop");
            }
            catch
            {
            }
        }
        #endregion        

		#region Data region
		/// <summary>
		/// Runs from the constructor, while Data is still null, so the list is empty and the dialog
		/// starts in connection mode; it runs again from the Data setter. FirstServer is listed
		/// before SecondServer, so at most two entries appear.
		/// </summary>
		private void initializeData()
		{
			m_comboServer.Items.Clear();
			if(Data != null)
			{
				if(Data.FirstServer != null)
					m_comboServer.Items.Add(new ServerItem(Data.FirstServer));
				if(Data.SecondServer != null)
					m_comboServer.Items.Add(new ServerItem(Data.SecondServer));
			}
			// sync
			if(m_comboServer.Items.Count > 0)
			{
				// Setting the index raises SelectedIndexChanged, which may already rewrite the
				// path box before the radio buttons below are set.
				m_comboServer.SelectedIndex = 0;
				m_radioExists.Enabled = true;
				m_radioExists.Checked = true;
				m_radioNew.Checked = false;
			}
			else
			{
				// With no project servers, the existing-server option is disabled and connection
				// mode is forced.
				m_radioExists.Enabled = false;
				m_radioNew.Checked = true;
				m_radioExists.Checked = false;
			}
			// server option
			m_controlServer.ServerChanged += new EventHandler(m_controlServer_ServerChanged);
			// snapshot filename
			m_boxFile.Text = getDefaultFileName();
		}
		#endregion

        /// <summary>
        /// Walks the control tree recursively; any ButtonBase, radio buttons included, gets the
        /// system flat style, and its own children are not visited.
        /// </summary>
        private void SetStyleForButtons(Control container)
        {
            if (container is ButtonBase)
            {
                (container as ButtonBase).FlatStyle = FlatStyle.System;
                return;
            }
            foreach (Control ctr in container.Controls)
                SetStyleForButtons(ctr);
        }

		#region Accessor region
		/// <summary>
		/// Non-null only in existing-server mode with a selection. Since both radio buttons share a
		/// tab page, at most one of Server and ConnectionOptions is non-null.
		/// </summary>
		public ServerObject Server
		{
			get 
			{
				if(m_radioExists.Checked)
				{
					if(m_comboServer.SelectedItem == null)
						return null;
					return (m_comboServer.SelectedItem as ServerItem).Server;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Reading this in connection mode copies the panel's current parameters into
		/// m_connOptions, so each read reflects the latest edits.
		/// </summary>
		public ConnectionOptions ConnectionOptions
		{
			get
			{
				if(m_radioNew.Checked)
				{
					m_connOptions.ConnectParams = m_controlServer.getConnectParams();
					return m_connOptions;
				}
				return null;
			}
		}

		/// <summary>
		/// The getter trims; the setter stores the raw value, and that raises TextChanged, which
		/// can clear m_isFileNameDefault.
		/// </summary>
		public string FileName
		{
			get {return m_boxFile.Text.Trim();}
			set {m_boxFile.Text = value;}
		}

		/// <summary>
		/// Assigning resets the server list, the radio choice and, through initializeData, the path
		/// box.
		/// </summary>
		public ProjectData Data
		{
			get {return m_data;}
			set 
			{
				m_data = value;
				initializeData();
				invalidateButtons();
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Only a non-blank path gates OK; the server inputs are merely enabled or disabled here
		/// and are validated in btnOk_Click.
		/// </summary>
		private void invalidateButtons()
		{
			bool isOk = true;
			// file
			if(m_boxFile.Text.Trim() == string.Empty)
				isOk = false;
			// server
			if(m_radioExists.Checked)
			{
				m_lblServer.Enabled = true;
				m_comboServer.Enabled = true;
				m_controlServer.Enabled = false;
			}
			else
			{
				m_lblServer.Enabled = false;
				m_comboServer.Enabled = false;
				m_controlServer.Enabled = true;
			}
			// button
			btnOk.Enabled = isOk;
		}

		private string getDefaultPath()
		{
			// Failure to create the folder is ignored; the path is returned anyway.
			string defaultPath = Path.Combine(Settings.ApplicationDataRoot, "Snapshots");
			try
			{
				if(!Directory.Exists(defaultPath))
					Directory.CreateDirectory(defaultPath);
			}
			catch
			{
			}
			return defaultPath;
		}

		private string getDefaultFileName()
		{
			string path = getDefaultPath();
			string fileName = string.Empty;
			if(this.Server != null)
			{
				// Backslashes become '$' so an instance name stays one file name, e.g. "SRV\SQL1"
				// gives "SRV$SQL1 (yyyy-MM-dd HH.mm.ss).ext". The time uses dots because colons
				// are not allowed in Windows file names. Existing servers use their OpenDate.
				fileName = this.Server.ServerName.Replace('\\','$') + " (" + this.Server.OpenDate.ToString("yyyy-MM-dd HH.mm.ss") + ")." + m_saveFileDialog.DefaultExt;
			}
			else
			{
				// Connection mode uses the panel's server name and the current time; a blank name
				// becomes "Snapshot" and "." becomes "(local)".
				fileName = this.m_controlServer.ServerName;
				if(fileName.Trim() == string.Empty)
					fileName = "Snapshot";
				else if(fileName.Trim() == ".")
					fileName = "(local)";
				fileName = fileName.Replace('\\','$') + " (" + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss") + ")." + m_saveFileDialog.DefaultExt;
			}
			return System.IO.Path.Combine(path,fileName);
		}

		private void MessageBoxShow(string Error) 
		{
			MessageBox.Show(this, Error, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Seeds the save dialog with the current path; a bare name such as "a.snap" has an empty
		/// directory part and is placed in the default Snapshots folder. A chosen file is written
		/// to the box, which raises TextChanged.
		/// </summary>
		private void m_btnBrowse_Click(object sender, System.EventArgs e)
		{
			// dialog
			if(FileName != string.Empty)
			{
				string dir = System.IO.Path.GetDirectoryName(FileName);
				string name = System.IO.Path.GetFileName(FileName);
				if(dir == string.Empty || !Directory.Exists(dir))
					dir = getDefaultPath();
				m_saveFileDialog.FileName = System.IO.Path.Combine(dir,name);
			}
			else
			{
				m_saveFileDialog.FileName = getDefaultFileName();
			}
			if(m_saveFileDialog.ShowDialog() != DialogResult.OK)
				return;
			// change path
			m_boxFile.Text = m_saveFileDialog.FileName;
			invalidateButtons();
		}

		private void m_comboServer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Regenerates the name only while the user has not replaced it.
			if(m_isFileNameDefault)
				m_boxFile.Text = getDefaultFileName();
			invalidateButtons();
		}

		private void m_boxFile_TextChanged(object sender, System.EventArgs e)
		{
			invalidateButtons();
			// Any text other than the freshly computed default, whether typed or chosen through
			// Browse, permanently turns auto-naming off.
			if(m_isFileNameDefault && m_boxFile.Text != getDefaultFileName())
				m_isFileNameDefault = false;
		}

		/// <summary>
		/// Checks run in order and each failure returns with focus on the offending field. Because
		/// btnOk has no DialogResult of its own, the dialog closes only when the final assignment
		/// is reached.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//Validate Server name
			if(m_radioExists.Checked)
			{
				if(this.Server == null)
				{
					MessageBox.Show(this,this.m_lblServer.Text,Settings.AppName,MessageBoxButtons.OK,MessageBoxIcon.Error);
					m_comboServer.Focus();
					return;
				}
				// A server flagged with errors may still be used if the user answers Yes.
				if(this.Server.HasError && 
					MessageBox.Show(this,"This server have error(s)."+Environment.NewLine+"Are you sure want create snapshot?",Settings.AppName,MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes
					)
				{
					m_comboServer.Focus();
					return;
				}			
			}
			else
			{
				if(this.ConnectionOptions.ServerName.Trim() == string.Empty)
				{
					MessageBoxShow("Server name is required");
					m_controlServer.m_txtServerName.Select();
					m_controlServer.m_txtServerName.Focus();
					return;
				}
				if(!this.ConnectionOptions.WindowsAuthentication && this.ConnectionOptions.UserName.Trim() == string.Empty)
				{
					MessageBoxShow("Login name is required");
					m_controlServer.m_txtLogin.Select();
					m_controlServer.m_txtLogin.Focus();
					return;
				}
				// The test runs on a separate instance built from the panel's parameters; any
				// exception's message is shown and the dialog stays open.
				ConnectionOptions connOptions = new ConnectionOptions();
				connOptions.ConnectParams = this.ConnectionOptions.ConnectParams;
				try
				{
					connOptions.Test();
				}
				catch(Exception ex)
				{
					MessageBox.Show(this,ex.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			}
			// validate
			if(m_boxFile.Text.Trim() == string.Empty)
			{
				MessageBox.Show(this, m_lblFile.Text, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_boxFile.Focus();
				return;
			}
			// GetFullPath resolves a relative path against the current directory before its folder
			// is checked for existence.
			string dir = Path.GetFullPath(this.FileName);
			dir = Path.GetDirectoryName(dir);
			if(dir != string.Empty && !Directory.Exists(dir))
			{
				MessageBox.Show(this, "Directory '" + dir + "' does not exists", Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				m_boxFile.Focus();
				return;
			}
			// Only new connections are recorded as recent servers; project servers are not.
			if(this.ConnectionOptions != null)
				Settings.AddRecentServer(this.ConnectionOptions.ConnectParams);
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void m_radioChanged(object sender, System.EventArgs e)
		{
			invalidateButtons();
			// Switching to connection mode while a project server is selected copies that server's
			// connection string into the panel, so the user starts from its settings.
			if(m_radioNew.Checked && m_comboServer.SelectedItem != null && m_comboServer.SelectedItem != null)
			{
				ServerObject serverObject = (m_comboServer.SelectedItem as ServerItem).Server;
				m_connOptions.SetConnectionString(serverObject.ConnectionString);
				m_controlServer.setConnectParams(m_connOptions.ConnectParams);
			}
			if(m_isFileNameDefault)
				m_boxFile.Text = getDefaultFileName();
		}

		/// <summary>
		/// Panel edits rename the default file only in connection mode, where the name comes from
		/// the panel.
		/// </summary>
		private void m_controlServer_ServerChanged(object sender, EventArgs e)
		{
			if(m_radioNew.Checked && m_isFileNameDefault)
				m_boxFile.Text = getDefaultFileName();
		}
		#endregion

		#region Helper class
		/// <summary>
		/// Wraps a ServerObject for the combo box; ToString supplies the displayed server name.
		/// </summary>
		class ServerItem
		{
			ServerObject m_server;

			public ServerItem(ServerObject server)
			{
				m_server = server;
			}

			public ServerObject Server
			{
				get {return m_server;}
			}

			public override string ToString()
			{
				return m_server.ServerName;
			}
		}
		#endregion

        #region Handle HelpActivated event
        internal event HelpEventHandlerAdv HelpActivated;
        /// <summary>
        /// KeyPreview lets the form see F1 before the focused control does; the event fires only
        /// when a handler is attached.
        /// </summary>
        private void SnapshotDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1 && HelpActivated != null)
                HelpActivated(this, new HelpEventArgsAdv("/Server_Compare/Create_Snapshot.htm"));
        }
        #endregion
	}
}

/*
 * Shows a fixed dialog with two ConnectControl panels side by side for choosing the two servers to
 * compare. The constructor builds the controls, recursively switches every button to the system
 * flat style and then overwrites designer texts with resource strings and fixed captions. A caller
 * sets ConnectionOptionFirst and ConnectionOptionSecond, calls Init and shows the form; Compare
 * saves both panels and only then returns OK. Escape cancels the dialog, and F1 raises
 * HelpActivated with the help page for this dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Quest.DBAdmin.CnS.Common;

namespace Quest.Compare.Server.MSSQL.UI.ConnectDlg
{
	/// <summary>
	/// Summary description for frmiBiConnectDlg.
	/// </summary>
	public class frmBiConnectDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Label lblBottom;
		private System.Windows.Forms.Panel pnlTop;
		private Quest.Compare.Server.MSSQL.UI.ConnectDlg.ConnectControl m_connectControlFirst;
		private Quest.Compare.Server.MSSQL.UI.ConnectDlg.ConnectControl m_connectControlSecond;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.Label lblMainHeader;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmBiConnectDlg() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs after InitializeComponent because it walks the Controls tree, which stays empty
            // until the designer code has added the panels and buttons.
            SetStyleForButtons(this);
			// Called last so the resource texts replace the designer defaults, such as the Compare
			// and Cancel captions and the form title.
			ResouceInitialize();
		}

		#region GLOBAL PROPERTY

		/// <summary>
		/// Passes straight through to the first panel, so the options are held by the control
		/// rather than by the form.
		/// </summary>
		public Quest.Compare.Server.MSSQL.PL.Components.ConnectionOptions ConnectionOptionFirst 
		{ 
			get	{	return m_connectControlFirst.ConnectionOption;	}
			set	{	m_connectControlFirst.ConnectionOption = value;	}
		}
		
		public Quest.Compare.Server.MSSQL.PL.Components.ConnectionOptions ConnectionOptionSecond 
		{ 
			get	{	return m_connectControlSecond.ConnectionOption; }
			set	{	m_connectControlSecond.ConnectionOption = value; }
		}

        #endregion


		#region INIT COMPONENT

        private void ResouceInitialize()
        {
            this.lblMainHeader.Text = Settings.GetResString("lblMainHeader01");	//	Header of dialog
			this.lblHeader.Text		= Settings.GetResString("lblHeader001");	//	Help text of Dialog
			this.btnOK.Text			= Settings.GetResString("btnCompare");		//	Button OK
			this.btnCancel.Text		= Settings.GetResString("btnCancel");		//	Button Cancel
			this.m_connectControlFirst.Caption		= "Server 1";
			this.m_connectControlSecond.Caption		= "Server 2";
			// The two Browse buttons get different mnemonic letters, Alt+B and Alt+R, so each
			// panel's button keeps its own access key.
			this.m_connectControlFirst.BtnBrowseText	= "&Browse...";
			this.m_connectControlSecond.BtnBrowseText	= "B&rowse...";
            this.Text = Settings.GetResString("frmBiName");	        //	"Connections"
        }

		// On Windows XP change the button styles to look like Windows 2000
		private void SetStyleForButtons(Control container)
		{
			// Stops at a button without visiting its children; any other control is searched
			// recursively, so the buttons inside pnlBottom are reached through the panel.
			if(container is ButtonBase)
			{
				((ButtonBase)container).FlatStyle = FlatStyle.System;
				return;
			}
			foreach(Control ctl in container.Controls)
			{
				SetStyleForButtons(ctl);
			}
		}
		#endregion
		
		#region DISPOSE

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
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBiConnectDlg));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblBottom = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblMainHeader = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.m_connectControlFirst = new Quest.Compare.Server.MSSQL.UI.ConnectDlg.ConnectControl();
            this.m_connectControlSecond = new Quest.Compare.Server.MSSQL.UI.ConnectDlg.ConnectControl();
            this.lblTop = new System.Windows.Forms.Label();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 308);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(523, 44);
            this.pnlBottom.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(434, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(350, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(78, 22);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Compare";
            this.btnOK.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblBottom
            // 
            this.lblBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBottom.Location = new System.Drawing.Point(0, 306);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(523, 2);
            this.lblBottom.TabIndex = 1;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.Window;
            this.pnlTop.Controls.Add(this.lblMainHeader);
            this.pnlTop.Controls.Add(this.lblHeader);
            this.pnlTop.Controls.Add(this.pictureBox);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(523, 59);
            this.pnlTop.TabIndex = 2;
            // 
            // lblMainHeader
            // 
            this.lblMainHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblMainHeader.Location = new System.Drawing.Point(16, 8);
            this.lblMainHeader.Name = "lblMainHeader";
            this.lblMainHeader.Size = new System.Drawing.Size(256, 16);
            this.lblMainHeader.TabIndex = 2;
            this.lblMainHeader.Text = "Register MS SQL Servers";
            this.lblMainHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeader
            // 
            this.lblHeader.Location = new System.Drawing.Point(32, 24);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(412, 20);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "Select the SQL Servers you want to compare.  ";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox
            // 
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(460, 4);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(52, 52);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // m_connectControlFirst
            // 
            this.m_connectControlFirst.BtnBrowseText = "B&rowse...";
            this.m_connectControlFirst.Caption = "Connection1";
            this.m_connectControlFirst.ConnectionOption = null;
            this.m_connectControlFirst.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_connectControlFirst.DockPadding.Bottom = 11;
            this.m_connectControlFirst.DockPadding.Left = 11;
            this.m_connectControlFirst.DockPadding.Top = 11;
            this.m_connectControlFirst.Location = new System.Drawing.Point(0, 61);
            this.m_connectControlFirst.Name = "m_connectControlFirst";
            this.m_connectControlFirst.Size = new System.Drawing.Size(256, 245);
            this.m_connectControlFirst.TabIndex = 4;
            // 
            // m_connectControlSecond
            // 
            this.m_connectControlSecond.BtnBrowseText = "B&rowse...";
            this.m_connectControlSecond.Caption = "Connection1";
            this.m_connectControlSecond.ConnectionOption = null;
            this.m_connectControlSecond.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_connectControlSecond.DockPadding.Bottom = 11;
            this.m_connectControlSecond.DockPadding.Left = 11;
            this.m_connectControlSecond.DockPadding.Top = 11;
            this.m_connectControlSecond.Location = new System.Drawing.Point(256, 61);
            this.m_connectControlSecond.Name = "m_connectControlSecond";
            this.m_connectControlSecond.Size = new System.Drawing.Size(256, 245);
            this.m_connectControlSecond.TabIndex = 5;
            // 
            // lblTop
            // 
            this.lblTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTop.Location = new System.Drawing.Point(0, 59);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(523, 2);
            this.lblTop.TabIndex = 6;
            // 
            // frmBiConnectDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(523, 352);
            this.Controls.Add(this.m_connectControlSecond);
            this.Controls.Add(this.m_connectControlFirst);
            this.Controls.Add(this.lblBottom);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBiConnectDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connections";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBiConnectDlg_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmBiConnectDlg_KeyPress);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		
		#region NEW METHODS

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		
		/// <summary>
		/// Call before showing the dialog: passes the snapshot flag to both panels and gives the
		/// Compare button the initial focus.
		/// </summary>
		public void Init( bool enableSnapshots )
		{
			m_connectControlFirst.Init( enableSnapshots );
			m_connectControlSecond.Init( enableSnapshots );
			btnOK.Select();
		}
		
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// With && the second panel is saved only when the first one succeeds; if either Save
			// returns false, DialogResult stays unset and the dialog remains open.
			if ( m_connectControlFirst.Save() && m_connectControlSecond.Save() )
			{
				// On a form shown with ShowDialog, setting DialogResult closes it and returns OK
				// to the caller.
				DialogResult = DialogResult.OK;
			}
		}

		#endregion
		
		private void frmBiConnectDlg_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		#region HELP

		internal event HelpEventHandlerAdv HelpActivated;

		private void frmBiConnectDlg_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is true, so this handler sees keys before the focused child control does;
			// Enter is ignored here and left to AcceptButton.
			if (e.KeyCode == Keys.Escape )
			{
				// Closes a modal dialog as Cancel without saving either panel.
				DialogResult = DialogResult.Cancel;
				return;
			}
			else if ( e.KeyCode == Keys.Enter )
				return;
			else if (e.KeyCode == Keys.F1) 
			{
				// With no subscriber, F1 does nothing.
				if( this.HelpActivated != null )
					this.HelpActivated(this, new HelpEventArgsAdv("/Server_Compare/Selecting_Servers_to_Compare.htm"));
			}
		}
		#endregion
	}
}

/*
 * Fixed-size modal dialog for viewing a synchronization log. A SyncLogControl3D fills the area
 * above a bottom button panel, and callers hand it a log path through LoadLog. The single button
 * acts as both the accept and the cancel button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	/// <summary>
	/// Диалог для просмотра информации о выполнении процедуры синхронизации в формате 3D
	/// </summary>
	public class SyncLogDialog : Form
	{
		private System.Windows.Forms.Panel m_pnlButtons;
		private System.Windows.Forms.Button m_btnClose;
		private SyncLogControl3D m_syncLogControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SyncLogDialog()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the localized resource text replaces the
			// designer's "Close".
			m_btnClose.Text = Settings.GetResString("btnClose");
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
			this.m_pnlButtons = new System.Windows.Forms.Panel();
			this.m_btnClose = new System.Windows.Forms.Button();
			this.m_syncLogControl = new Quest.Compare.Server.MSSQL.UI.Dialogs.SyncLogControl3D();
			this.m_pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pnlButtons
			// 
			this.m_pnlButtons.Controls.Add(this.m_btnClose);
			this.m_pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlButtons.Location = new System.Drawing.Point(7, 381);
			this.m_pnlButtons.Name = "m_pnlButtons";
			this.m_pnlButtons.Size = new System.Drawing.Size(384, 33);
			this.m_pnlButtons.TabIndex = 3;
			// 
			// m_btnClose
			// 
			this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnClose.Location = new System.Drawing.Point(297, 11);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Size = new System.Drawing.Size(78, 22);
			this.m_btnClose.TabIndex = 0;
			this.m_btnClose.Text = "Close";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			// 
			// m_syncLogControl
			// 
			this.m_syncLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_syncLogControl.Location = new System.Drawing.Point(7, 7);
			this.m_syncLogControl.Name = "m_syncLogControl";
			this.m_syncLogControl.Size = new System.Drawing.Size(384, 374);
			this.m_syncLogControl.TabIndex = 4;
			// 
			// SyncLogDialog
			// 
			this.AcceptButton = this.m_btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_btnClose;
			this.ClientSize = new System.Drawing.Size(398, 422);
			this.Controls.Add(this.m_syncLogControl);
			this.Controls.Add(this.m_pnlButtons);
			this.DockPadding.Bottom = 8;
			this.DockPadding.Left = 7;
			this.DockPadding.Right = 7;
			this.DockPadding.Top = 7;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SyncLogDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Synchronization Log";
			this.m_pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		public void LoadLog(string path)
		{
			// Passes the path straight to the hosted control; the dialog keeps no copy of it.
			m_syncLogControl.LoadLog(path);
		}

	
		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			// When the dialog is modal, the button's DialogResult already closes it; this call
			// also closes it when it is shown modelessly.
			Close();
		}

	}
}

/*
 * Modal, fixed-size dialog centred on screen that reports an expired trial. It has a white header
 * band with a bold title, a subtitle and an image, a middle area holding a TrialPanelControl with
 * its days-left display turned off, and a bottom bar with one OK button. That button returns
 * DialogResult.Cancel and is both AcceptButton and CancelButton, so Enter, Esc and a click all
 * close the dialog the same way.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	/// <summary>
	/// Summary description for TrialInfoDialog.
	/// </summary>
	public class TrialInfoDialog : Form
	{
		private System.Windows.Forms.Label lblMainHeader;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblBottom;
		/// <summary>
		/// Fills pnlMain inside that panel's 22-pixel padding on every side.
		/// </summary>
		private TrialPanelControl trialPanelControl1;
		private System.Windows.Forms.Panel pnlMain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TrialInfoDialog( )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TrialInfoDialog));
			this.pnlTop = new System.Windows.Forms.Panel();
			this.lblMainHeader = new System.Windows.Forms.Label();
			this.lblHeader = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.lbl = new System.Windows.Forms.Label();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblBottom = new System.Windows.Forms.Label();
			this.trialPanelControl1 = new Quest.Compare.Server.MSSQL.UI.Dialogs.TrialPanelControl();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlTop.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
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
			this.pnlTop.Size = new System.Drawing.Size(521, 59);
			this.pnlTop.TabIndex = 3;
			// 
			// lblMainHeader
			// 
			this.lblMainHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(204)));
			this.lblMainHeader.Location = new System.Drawing.Point(16, 8);
			this.lblMainHeader.Name = "lblMainHeader";
			this.lblMainHeader.Size = new System.Drawing.Size(256, 16);
			this.lblMainHeader.TabIndex = 2;
			this.lblMainHeader.Text = "Trial of Server Compare";
			this.lblMainHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHeader
			// 
			this.lblHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(204)));
			this.lblHeader.Location = new System.Drawing.Point(32, 24);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(344, 20);
			this.lblHeader.TabIndex = 1;
			this.lblHeader.Text = "Trial has been expired.";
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
			// lbl
			// 
			this.lbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbl.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl.Location = new System.Drawing.Point(0, 59);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(521, 2);
			this.lbl.TabIndex = 4;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 306);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(521, 44);
			this.pnlBottom.TabIndex = 5;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(434, 12);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(78, 22);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "OK";
			// 
			// lblBottom
			// 
			this.lblBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblBottom.Location = new System.Drawing.Point(0, 304);
			this.lblBottom.Name = "lblBottom";
			this.lblBottom.Size = new System.Drawing.Size(521, 2);
			this.lblBottom.TabIndex = 6;
			// 
			// trialPanelControl1
			// 
			this.trialPanelControl1.BackColor = System.Drawing.SystemColors.Control;
			this.trialPanelControl1.BackColor2 = System.Drawing.SystemColors.Control;
			this.trialPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trialPanelControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(204)));
			this.trialPanelControl1.Location = new System.Drawing.Point(22, 22);
			this.trialPanelControl1.Name = "trialPanelControl1";
			this.trialPanelControl1.ShowLeftDays = false;
			this.trialPanelControl1.Size = new System.Drawing.Size(477, 199);
			this.trialPanelControl1.TabIndex = 2;
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.trialPanelControl1);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.DockPadding.All = 22;
			this.pnlMain.Location = new System.Drawing.Point(0, 61);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(521, 243);
			this.pnlMain.TabIndex = 8;
			// 
			// TrialInfoDialog
			// 
			this.AcceptButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(521, 350);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.lblBottom);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.lbl);
			this.Controls.Add(this.pnlTop);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrialInfoDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Server Compare";
			this.pnlTop.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

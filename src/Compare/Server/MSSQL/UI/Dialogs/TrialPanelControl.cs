/*
 * User control that shows trial notices: the trial length, what happens on expiry, a contact link
 * and the days left, with its numbers taken from Settings.VersionInfo. It hides itself when the
 * running version is not a trial. Callers can recolour the link's background and hide the
 * days-left line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	/// <summary>
	/// Summary description for TrialControl.
	/// </summary>
	public class TrialPanelControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblTrial;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.HyperLinkEdit hyperLinkWeb;
		private System.Windows.Forms.Label lblLeftDays;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TrialPanelControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// If reading the version info throws, the error is only logged: the labels keep their
			// designer text with the literal {0} placeholders, and Visible keeps its default.
			try
			{
				MyInitialize();	
				this.Visible = Settings.VersionInfo.IsTrial;					
			}
			catch(Exception ex)
			{
				Settings.LoggerWrite(ex.Message, SeverityLevels.Error);
			}
		}

		public System.Drawing.Color BackColor2
		{
			// BackColor2 reads and writes only the hyperlink's background, not the control's own.
			get{ return this.hyperLinkWeb.Properties.Appearance.BackColor;}
			set{ this.hyperLinkWeb.Properties.Appearance.BackColor = value;}
		}
		public bool ShowLeftDays
		{
			get{ return lblLeftDays.Visible; }
			set{ lblLeftDays.Visible = value; }
		}

		private void MyInitialize()
		{
			// Only lblTrial and lblLeftDays get text at run time; the other labels and the link
			// keep their designer text.
			this.lblTrial.Visible = Settings.VersionInfo.IsTrial;
			this.lblTrial.Text = string.Format("This is a {0}-day, fully functional, trial of Server Compare.\nAfter the trial expires, you will not be able to use Server Compare.\n\nMore product information and support issues\nplease contact us: www.vendor.example\n\n",
				Settings.VersionInfo.TrialDays);
			this.lblLeftDays.Text = string.Format("You have {0} days left of your trial.", Settings.VersionInfo.LeftDays);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTrial = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.hyperLinkWeb = new DevExpress.XtraEditors.HyperLinkEdit();
			this.lblLeftDays = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.hyperLinkWeb.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTrial
			// 
			this.lblTrial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTrial.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblTrial.Location = new System.Drawing.Point(0, 0);
			this.lblTrial.Name = "lblTrial";
			this.lblTrial.Size = new System.Drawing.Size(344, 16);
			this.lblTrial.TabIndex = 0;
			this.lblTrial.Text = "This is a {0}-day, fully functional, trial of Server Compare. ";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label1.Location = new System.Drawing.Point(0, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(336, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "More product information and support issues";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label2.Location = new System.Drawing.Point(0, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "please contact us:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(336, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "After the trial expires, you will not be able to use Server Compare.";
			// 
			// hyperLinkWeb
			// 
			this.hyperLinkWeb.EditValue = "http://www.vendor.example";
			this.hyperLinkWeb.Location = new System.Drawing.Point(100, 54);
			this.hyperLinkWeb.Name = "hyperLinkWeb";
			this.hyperLinkWeb.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.hyperLinkWeb.Properties.Appearance.Options.UseBackColor = true;
			this.hyperLinkWeb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.hyperLinkWeb.Size = new System.Drawing.Size(120, 18);
			this.hyperLinkWeb.TabIndex = 4;
			this.hyperLinkWeb.TabStop = false;
			// 
			// lblLeftDays
			// 
			this.lblLeftDays.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lblLeftDays.Location = new System.Drawing.Point(0, 80);
			this.lblLeftDays.Name = "lblLeftDays";
			this.lblLeftDays.Size = new System.Drawing.Size(300, 16);
			this.lblLeftDays.TabIndex = 5;
			this.lblLeftDays.Text = "You have {0} days left of your trial.";
			// 
			// TrialPanelControl
			// 
			this.Controls.Add(this.lblLeftDays);
			this.Controls.Add(this.hyperLinkWeb);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblTrial);
			this.Name = "TrialPanelControl";
			this.Size = new System.Drawing.Size(344, 100);
			((System.ComponentModel.ISupportInitialize)(this.hyperLinkWeb.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

/*
 * Shows a fixed-size registration dialog where the user types a licence key and a site message,
 * with a version line the caller can set. OK and Cancel set the dialog result, and Enter and
 * Escape trigger them through AcceptButton and CancelButton. Each edit in either box, and the
 * form's load, raises ValuesChanged, so a subscriber can re-read Key and Message as they change.
 * The caller reads Key and Message after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL.UI.Licence
{
	/// <summary>
	/// Summary description for FormLicence.
	/// </summary>
	public class FormLicence : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.TextEdit teKey;
		private DevExpress.XtraEditors.TextEdit teMessage;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblVersionInfo;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Backing delegate for the ValuesChanged accessors, null while nobody is subscribed, which
		/// is why every raise checks it first.
		/// </summary>
		private EventHandler valuesChanged;

		public FormLicence()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.teKey = new DevExpress.XtraEditors.TextEdit();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.teMessage = new DevExpress.XtraEditors.TextEdit();
			this.button2 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.lblVersionInfo = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.teKey.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teMessage.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// teKey
			// 
			this.teKey.EditValue = "";
			this.teKey.Location = new System.Drawing.Point(88, 32);
			this.teKey.Name = "teKey";
			this.teKey.Size = new System.Drawing.Size(264, 23);
			this.teKey.TabIndex = 0;
			this.teKey.EditValueChanged += new System.EventHandler(this.teKey_EditValueChanged);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(198, 120);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(78, 22);
			this.button1.TabIndex = 5;
			this.button1.Text = "OK";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Please enter your License key and Site message:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Site message:";
			// 
			// teMessage
			// 
			this.teMessage.EditValue = "";
			this.teMessage.Location = new System.Drawing.Point(88, 64);
			this.teMessage.Name = "teMessage";
			this.teMessage.Size = new System.Drawing.Size(264, 23);
			this.teMessage.TabIndex = 4;
			this.teMessage.EditValueChanged += new System.EventHandler(this.teMessage_EditValueChanged);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(280, 120);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(78, 22);
			this.button2.TabIndex = 6;
			this.button2.Text = "Cancel";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "License key:";
			// 
			// lblVersionInfo
			// 
			this.lblVersionInfo.Location = new System.Drawing.Point(8, 96);
			this.lblVersionInfo.Name = "lblVersionInfo";
			this.lblVersionInfo.Size = new System.Drawing.Size(344, 16);
			this.lblVersionInfo.TabIndex = 8;
			this.lblVersionInfo.Text = "Version Info";
			// 
			// FormLicence
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(362, 151);
			this.Controls.Add(this.lblVersionInfo);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.teMessage);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.teKey);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLicence";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Registration ";
			((System.ComponentModel.ISupportInitialize)(this.teKey.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teMessage.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public string Key
		{
			get
			{
				return this.teKey.Text;
			}
		}

		public string Message
		{
			get
			{
				return this.teMessage.Text;
			}
		}

		public string VersionInfo
		{
			get
			{
				return this.lblVersionInfo.Text;
			}
			set
			{
				this.lblVersionInfo.Text = value;
			}
		}

		public event EventHandler ValuesChanged
		{
			add { valuesChanged += value; }
			remove { valuesChanged -= value; }
		}

		/// <summary>
		/// Raises ValuesChanged on every change to the message box, including each keystroke, with
		/// the form as sender.
		/// </summary>
		private void teMessage_EditValueChanged(object sender, System.EventArgs e)
		{
			if(valuesChanged != null)
			{
				EventArgs args = new EventArgs();
				valuesChanged(this, args);
			}
		}

		private void teKey_EditValueChanged(object sender, System.EventArgs e)
		{
			if(valuesChanged != null)
			{
				EventArgs args = new EventArgs();
				valuesChanged(this, args);
			}
		}

		/// <summary>
		/// Raising here lets a subscriber see the starting values once before the user types
		/// anything; base.OnLoad runs first so Load handlers finish before it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if(valuesChanged != null)
			{
				EventArgs args = new EventArgs();
				valuesChanged(this, args);
			}
		}

	}
}

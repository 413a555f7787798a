/*
 * Progress panel with a message label, a cancel button and two indicators that occupy the same
 * place: a picture box for indeterminate progress and a ProgressBarControl for measured progress.
 * The constructor lays the bar over the picture, and IsDetermined switches which of the two is
 * visible.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Summary description for ProgressControl.
	/// </summary>
	public class ProgressControl : UserControlStyled
	{
		public System.Windows.Forms.PictureBox	pictureBox_logo;
		public System.Windows.Forms.Label		label_message;
		public System.Windows.Forms.Button		btn_cancel;
		public System.Windows.Forms.PictureBox	ProgressNotDeterm;
		public DevExpress.XtraEditors.ProgressBarControl	ProgressDeterm;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Starts as false, so after construction the picture is shown and the bar is hidden.
		/// </summary>
		private bool isDetermined;
		public ProgressControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			MyInitialize();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressControl));
			this.pictureBox_logo = new System.Windows.Forms.PictureBox();
			this.ProgressNotDeterm = new System.Windows.Forms.PictureBox();
			this.label_message = new System.Windows.Forms.Label();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.ProgressDeterm = new DevExpress.XtraEditors.ProgressBarControl();
			((System.ComponentModel.ISupportInitialize)(this.ProgressDeterm.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox_logo
			// 
			this.pictureBox_logo.Location = new System.Drawing.Point(11, 18);
			this.pictureBox_logo.Name = "pictureBox_logo";
			this.pictureBox_logo.Size = new System.Drawing.Size(16, 16);
			this.pictureBox_logo.TabIndex = 0;
			this.pictureBox_logo.TabStop = false;
			// 
			// ProgressNotDeterm
			// 
			this.ProgressNotDeterm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProgressNotDeterm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ProgressNotDeterm.Image = ((System.Drawing.Image)(resources.GetObject("ProgressNotDeterm.Image")));
			this.ProgressNotDeterm.Location = new System.Drawing.Point(11, 39);
			this.ProgressNotDeterm.Name = "ProgressNotDeterm";
			this.ProgressNotDeterm.Size = new System.Drawing.Size(351, 14);
			this.ProgressNotDeterm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.ProgressNotDeterm.TabIndex = 1;
			this.ProgressNotDeterm.TabStop = false;
			// 
			// label_message
			// 
			this.label_message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label_message.Location = new System.Drawing.Point(30, 20);
			this.label_message.Name = "label_message";
			this.label_message.Size = new System.Drawing.Size(330, 13);
			this.label_message.TabIndex = 2;
			// 
			// btn_cancel
			// 
			this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn_cancel.Location = new System.Drawing.Point(284, 59);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(78, 22);
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "Cancel";
			// 
			// ProgressDeterm
			// 
			this.ProgressDeterm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ProgressDeterm.Location = new System.Drawing.Point(45, 66);
			this.ProgressDeterm.Name = "ProgressDeterm";
			this.ProgressDeterm.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.ProgressDeterm.Size = new System.Drawing.Size(221, 10);
			this.ProgressDeterm.TabIndex = 4;
			this.ProgressDeterm.TabStop = false;
			// 
			// ProgressControl
			// 
			this.Controls.Add(this.ProgressDeterm);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.label_message);
			this.Controls.Add(this.ProgressNotDeterm);
			this.Controls.Add(this.pictureBox_logo);
			this.Name = "ProgressControl";
			this.Size = new System.Drawing.Size(369, 89);
			((System.ComponentModel.ISupportInitialize)(this.ProgressDeterm.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void MyInitialize()
		{
			// Moves the bar to the picture's location and size, so toggling IsDetermined swaps the
			// indicators in place instead of using the bar's designer position.
			this.ProgressDeterm.Location = this.ProgressNotDeterm.Location;
			this.ProgressDeterm.Size = this.ProgressNotDeterm.Size;
			this.ProgressDeterm.Visible = isDetermined;
			ProgressNotDeterm.Visible = !isDetermined;
		}

		public bool IsDetermined
		{
			get
			{
				return isDetermined;
			}
			set
			{
				// The setter shows exactly one of the two indicators; the getter only returns the
				// stored flag.
				isDetermined = value;
				this.ProgressDeterm.Visible = isDetermined;
				ProgressNotDeterm.Visible = !isDetermined;
			}
		}
	}
}

/*
 * Shows a password entry dialog whose layout, texts and mask character all come from the form's
 * resource file. The Password property reads and writes the text box directly. The OK button and
 * the Enter key set DialogResult to OK, while the Cancel button and Escape set it to Cancel. When
 * the form is shown with ShowDialog, setting DialogResult closes it and hands that result back to
 * the caller.
 */
namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class PasswordDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_lblPassword;
		private System.Windows.Forms.TextBox m_boxPassword;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Label lblPwd;
		private System.Windows.Forms.PictureBox m_pictureBox;


		private System.ComponentModel.Container components = null;

		public PasswordDialog()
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PasswordDialog));
			this.m_lblPassword = new System.Windows.Forms.Label();
			this.m_boxPassword = new System.Windows.Forms.TextBox();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.lblPwd = new System.Windows.Forms.Label();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// m_lblPassword
			// 
			this.m_lblPassword.AccessibleDescription = resources.GetString("m_lblPassword.AccessibleDescription");
			this.m_lblPassword.AccessibleName = resources.GetString("m_lblPassword.AccessibleName");
			this.m_lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblPassword.Anchor")));
			this.m_lblPassword.AutoSize = ((bool)(resources.GetObject("m_lblPassword.AutoSize")));
			this.m_lblPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblPassword.Dock")));
			this.m_lblPassword.Enabled = ((bool)(resources.GetObject("m_lblPassword.Enabled")));
			this.m_lblPassword.Font = ((System.Drawing.Font)(resources.GetObject("m_lblPassword.Font")));
			this.m_lblPassword.Image = ((System.Drawing.Image)(resources.GetObject("m_lblPassword.Image")));
			this.m_lblPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblPassword.ImageAlign")));
			this.m_lblPassword.ImageIndex = ((int)(resources.GetObject("m_lblPassword.ImageIndex")));
			this.m_lblPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblPassword.ImeMode")));
			this.m_lblPassword.Location = ((System.Drawing.Point)(resources.GetObject("m_lblPassword.Location")));
			this.m_lblPassword.Name = "m_lblPassword";
			this.m_lblPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblPassword.RightToLeft")));
			this.m_lblPassword.Size = ((System.Drawing.Size)(resources.GetObject("m_lblPassword.Size")));
			this.m_lblPassword.TabIndex = ((int)(resources.GetObject("m_lblPassword.TabIndex")));
			this.m_lblPassword.Text = resources.GetString("m_lblPassword.Text");
			this.m_lblPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblPassword.TextAlign")));
			this.m_lblPassword.Visible = ((bool)(resources.GetObject("m_lblPassword.Visible")));
			// 
			// m_boxPassword
			// 
			this.m_boxPassword.AccessibleDescription = resources.GetString("m_boxPassword.AccessibleDescription");
			this.m_boxPassword.AccessibleName = resources.GetString("m_boxPassword.AccessibleName");
			this.m_boxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_boxPassword.Anchor")));
			this.m_boxPassword.AutoSize = ((bool)(resources.GetObject("m_boxPassword.AutoSize")));
			this.m_boxPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_boxPassword.BackgroundImage")));
			this.m_boxPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_boxPassword.Dock")));
			this.m_boxPassword.Enabled = ((bool)(resources.GetObject("m_boxPassword.Enabled")));
			this.m_boxPassword.Font = ((System.Drawing.Font)(resources.GetObject("m_boxPassword.Font")));
			this.m_boxPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_boxPassword.ImeMode")));
			this.m_boxPassword.Location = ((System.Drawing.Point)(resources.GetObject("m_boxPassword.Location")));
			this.m_boxPassword.MaxLength = ((int)(resources.GetObject("m_boxPassword.MaxLength")));
			this.m_boxPassword.Multiline = ((bool)(resources.GetObject("m_boxPassword.Multiline")));
			this.m_boxPassword.Name = "m_boxPassword";
			this.m_boxPassword.PasswordChar = ((char)(resources.GetObject("m_boxPassword.PasswordChar")));
			this.m_boxPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_boxPassword.RightToLeft")));
			this.m_boxPassword.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_boxPassword.ScrollBars")));
			this.m_boxPassword.Size = ((System.Drawing.Size)(resources.GetObject("m_boxPassword.Size")));
			this.m_boxPassword.TabIndex = ((int)(resources.GetObject("m_boxPassword.TabIndex")));
			this.m_boxPassword.Text = resources.GetString("m_boxPassword.Text");
			this.m_boxPassword.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_boxPassword.TextAlign")));
			this.m_boxPassword.Visible = ((bool)(resources.GetObject("m_boxPassword.Visible")));
			this.m_boxPassword.WordWrap = ((bool)(resources.GetObject("m_boxPassword.WordWrap")));
			// 
			// m_btnOk
			// 
			this.m_btnOk.AccessibleDescription = resources.GetString("m_btnOk.AccessibleDescription");
			this.m_btnOk.AccessibleName = resources.GetString("m_btnOk.AccessibleName");
			this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnOk.Anchor")));
			this.m_btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnOk.BackgroundImage")));
			this.m_btnOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnOk.Dock")));
			this.m_btnOk.Enabled = ((bool)(resources.GetObject("m_btnOk.Enabled")));
			this.m_btnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_btnOk.FlatStyle")));
			this.m_btnOk.Font = ((System.Drawing.Font)(resources.GetObject("m_btnOk.Font")));
			this.m_btnOk.Image = ((System.Drawing.Image)(resources.GetObject("m_btnOk.Image")));
			this.m_btnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnOk.ImageAlign")));
			this.m_btnOk.ImageIndex = ((int)(resources.GetObject("m_btnOk.ImageIndex")));
			this.m_btnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnOk.ImeMode")));
			this.m_btnOk.Location = ((System.Drawing.Point)(resources.GetObject("m_btnOk.Location")));
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnOk.RightToLeft")));
			this.m_btnOk.Size = ((System.Drawing.Size)(resources.GetObject("m_btnOk.Size")));
			this.m_btnOk.TabIndex = ((int)(resources.GetObject("m_btnOk.TabIndex")));
			this.m_btnOk.Text = resources.GetString("m_btnOk.Text");
			this.m_btnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnOk.TextAlign")));
			this.m_btnOk.Visible = ((bool)(resources.GetObject("m_btnOk.Visible")));
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.AccessibleDescription = resources.GetString("m_btnCancel.AccessibleDescription");
			this.m_btnCancel.AccessibleName = resources.GetString("m_btnCancel.AccessibleName");
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnCancel.Anchor")));
			this.m_btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnCancel.BackgroundImage")));
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnCancel.Dock")));
			this.m_btnCancel.Enabled = ((bool)(resources.GetObject("m_btnCancel.Enabled")));
			this.m_btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_btnCancel.FlatStyle")));
			this.m_btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("m_btnCancel.Font")));
			this.m_btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("m_btnCancel.Image")));
			this.m_btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnCancel.ImageAlign")));
			this.m_btnCancel.ImageIndex = ((int)(resources.GetObject("m_btnCancel.ImageIndex")));
			this.m_btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnCancel.ImeMode")));
			this.m_btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("m_btnCancel.Location")));
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnCancel.RightToLeft")));
			this.m_btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("m_btnCancel.Size")));
			this.m_btnCancel.TabIndex = ((int)(resources.GetObject("m_btnCancel.TabIndex")));
			this.m_btnCancel.Text = resources.GetString("m_btnCancel.Text");
			this.m_btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnCancel.TextAlign")));
			this.m_btnCancel.Visible = ((bool)(resources.GetObject("m_btnCancel.Visible")));
			// 
			// lblPwd
			// 
			this.lblPwd.AccessibleDescription = resources.GetString("lblPwd.AccessibleDescription");
			this.lblPwd.AccessibleName = resources.GetString("lblPwd.AccessibleName");
			this.lblPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPwd.Anchor")));
			this.lblPwd.AutoSize = ((bool)(resources.GetObject("lblPwd.AutoSize")));
			this.lblPwd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPwd.Dock")));
			this.lblPwd.Enabled = ((bool)(resources.GetObject("lblPwd.Enabled")));
			this.lblPwd.Font = ((System.Drawing.Font)(resources.GetObject("lblPwd.Font")));
			this.lblPwd.Image = ((System.Drawing.Image)(resources.GetObject("lblPwd.Image")));
			this.lblPwd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPwd.ImageAlign")));
			this.lblPwd.ImageIndex = ((int)(resources.GetObject("lblPwd.ImageIndex")));
			this.lblPwd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPwd.ImeMode")));
			this.lblPwd.Location = ((System.Drawing.Point)(resources.GetObject("lblPwd.Location")));
			this.lblPwd.Name = "lblPwd";
			this.lblPwd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPwd.RightToLeft")));
			this.lblPwd.Size = ((System.Drawing.Size)(resources.GetObject("lblPwd.Size")));
			this.lblPwd.TabIndex = ((int)(resources.GetObject("lblPwd.TabIndex")));
			this.lblPwd.Text = resources.GetString("lblPwd.Text");
			this.lblPwd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPwd.TextAlign")));
			this.lblPwd.Visible = ((bool)(resources.GetObject("lblPwd.Visible")));
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.AccessibleDescription = resources.GetString("m_pictureBox.AccessibleDescription");
			this.m_pictureBox.AccessibleName = resources.GetString("m_pictureBox.AccessibleName");
			this.m_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureBox.Anchor")));
			this.m_pictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.BackgroundImage")));
			this.m_pictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pictureBox.Dock")));
			this.m_pictureBox.Enabled = ((bool)(resources.GetObject("m_pictureBox.Enabled")));
			this.m_pictureBox.Font = ((System.Drawing.Font)(resources.GetObject("m_pictureBox.Font")));
			this.m_pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.Image")));
			this.m_pictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pictureBox.ImeMode")));
			this.m_pictureBox.Location = ((System.Drawing.Point)(resources.GetObject("m_pictureBox.Location")));
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pictureBox.RightToLeft")));
			this.m_pictureBox.Size = ((System.Drawing.Size)(resources.GetObject("m_pictureBox.Size")));
			this.m_pictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_pictureBox.SizeMode")));
			this.m_pictureBox.TabIndex = ((int)(resources.GetObject("m_pictureBox.TabIndex")));
			this.m_pictureBox.TabStop = false;
			this.m_pictureBox.Text = resources.GetString("m_pictureBox.Text");
			this.m_pictureBox.Visible = ((bool)(resources.GetObject("m_pictureBox.Visible")));
			// 
			// PasswordDialog
			// 
			this.AcceptButton = this.m_btnOk;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.m_pictureBox);
			this.Controls.Add(this.lblPwd);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_boxPassword);
			this.Controls.Add(this.m_lblPassword);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.KeyPreview = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "PasswordDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PasswordDialog_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		public string Password
		{
			get => m_boxPassword.Text;
		    set => m_boxPassword.Text = value;
		}
		#endregion
		#region Event handlers
		private void m_btnOk_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK; 
		}

		/// <summary>
		/// KeyPreview is set to true, so this handler sees keys before the focused control does and
		/// works from any field. The return after Enter ensures that only one result is set.
		/// </summary>
		private void PasswordDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				this.DialogResult = DialogResult.OK ;
				return;
			}
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel ;
			}
		}
		
		#endregion
	}
}

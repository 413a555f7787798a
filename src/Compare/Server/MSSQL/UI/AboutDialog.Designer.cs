namespace Quest.Compare.Server.MSSQL.UI
{
    partial class AboutDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_lblBuild = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_QuestLogo = new System.Windows.Forms.PictureBox();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.hyperlinkEmail = new DevExpress.XtraEditors.HyperLinkEdit();
            this.hyperLinkWeb = new DevExpress.XtraEditors.HyperLinkEdit();
            this.m_txtDetails = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_QuestLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkWeb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.m_lblBuild);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Controls.Add(this.m_QuestLogo);
            this.panel4.Controls.Add(this.m_btnOk);
            this.panel4.Controls.Add(this.hyperlinkEmail);
            this.panel4.Controls.Add(this.hyperLinkWeb);
            this.panel4.Controls.Add(this.m_txtDetails);
            this.panel4.Controls.Add(this.pictureBox2);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(374, 439);
            this.panel4.TabIndex = 18;
            // 
            // m_lblBuild
            // 
            this.m_lblBuild.BackColor = System.Drawing.Color.Transparent;
            this.m_lblBuild.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_lblBuild.Location = new System.Drawing.Point(236, 35);
            this.m_lblBuild.Name = "m_lblBuild";
            this.m_lblBuild.Size = new System.Drawing.Size(124, 19);
            this.m_lblBuild.TabIndex = 42;
            this.m_lblBuild.Text = "Build: ";
            this.m_lblBuild.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 324);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 16);
            this.label2.TabIndex = 41;
            this.label2.Text = "or visit our website at:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(32, 304);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 40;
            this.label1.Text = "via email at:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_QuestLogo
            // 
            this.m_QuestLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_QuestLogo.Image = ((System.Drawing.Image)(resources.GetObject("m_QuestLogo.Image")));
            this.m_QuestLogo.Location = new System.Drawing.Point(237, 404);
            this.m_QuestLogo.Name = "m_QuestLogo";
            this.m_QuestLogo.Size = new System.Drawing.Size(136, 36);
            this.m_QuestLogo.TabIndex = 39;
            this.m_QuestLogo.TabStop = false;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnOk.Location = new System.Drawing.Point(287, 376);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(78, 22);
            this.m_btnOk.TabIndex = 0;
            this.m_btnOk.Text = "OK";
            // 
            // hyperlinkEmail
            // 
            this.hyperlinkEmail.EditValue = "support@vendor.example ";
            this.hyperlinkEmail.Location = new System.Drawing.Point(144, 303);
            this.hyperlinkEmail.Name = "hyperlinkEmail";
            this.hyperlinkEmail.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.hyperlinkEmail.Properties.Appearance.Options.UseBackColor = true;
            this.hyperlinkEmail.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperlinkEmail.Properties.ReadOnly = true;
            this.hyperlinkEmail.Size = new System.Drawing.Size(176, 18);
            this.hyperlinkEmail.TabIndex = 2;
            this.hyperlinkEmail.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.hyperLinkEdit2_OpenLink);
            // 
            // hyperLinkWeb
            // 
            this.hyperLinkWeb.EditValue = "http://www.vendor.example/beta.html";
            this.hyperLinkWeb.Location = new System.Drawing.Point(144, 321);
            this.hyperLinkWeb.Name = "hyperLinkWeb";
            this.hyperLinkWeb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperLinkWeb.Size = new System.Drawing.Size(220, 18);
            this.hyperLinkWeb.TabIndex = 3;
            // 
            // m_txtDetails
            // 
            this.m_txtDetails.BackColor = System.Drawing.SystemColors.Window;
            this.m_txtDetails.Location = new System.Drawing.Point(32, 224);
            this.m_txtDetails.Name = "m_txtDetails";
            this.m_txtDetails.Size = new System.Drawing.Size(320, 64);
            this.m_txtDetails.TabIndex = 1;
            this.m_txtDetails.Text = resources.GetString("m_txtDetails.Text");
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(374, 190);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 33;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // AboutDialog
            // 
            this.AcceptButton = this.m_btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.m_btnOk;
            this.ClientSize = new System.Drawing.Size(373, 438);
            this.Controls.Add(this.panel4);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About Server Compare";
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_QuestLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkWeb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label m_txtDetails;
        private DevExpress.XtraEditors.HyperLinkEdit hyperlinkEmail;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkWeb;
        private System.Windows.Forms.Button m_btnOk;
        private System.Windows.Forms.PictureBox m_QuestLogo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label m_lblBuild;

    }
}

using System.Windows.Forms;

namespace Quest.Compare.Server.MSSQL.UI.ConnectDlg
{
    public class OfflinePanel : System.Windows.Forms.UserControl
    {
        internal System.Windows.Forms.Button m_btnBrowse;
        internal System.Windows.Forms.TextBox m_txtPath;
        private System.Windows.Forms.Label m_labelDescription;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
        private System.ComponentModel.Container components;

        #region Properties
        public string FileName
        {
            get { return m_txtPath.Text; }
            set { m_txtPath.Text = value; }
        }

        public string BtnBrowseText
        {
            get { return m_btnBrowse.Text; }
            set { m_btnBrowse.Text = value; }
        }
        #endregion
  
        public OfflinePanel()
        {
            InitializeComponent();
            initializeResource();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code     
        private void InitializeComponent()
        {
            this.m_txtPath = new System.Windows.Forms.TextBox();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // m_txtPath
            // 
            this.m_txtPath.Anchor = AnchorStyles.Top| AnchorStyles.Left| AnchorStyles.Right;
            this.m_txtPath.Location = new System.Drawing.Point(12, 68);
            this.m_txtPath.Name = "m_txtPath";
            this.m_txtPath.Size = new System.Drawing.Size(208, 20);
            this.m_txtPath.TabIndex = 0;
            this.m_txtPath.Text = "";
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Anchor = AnchorStyles.Top| AnchorStyles.Right;
            this.m_btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnBrowse.Location = new System.Drawing.Point(141, 92);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(78, 22);
            this.m_btnBrowse.TabIndex = 1;
            this.m_btnBrowse.Text = "B&rowse...";
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.Location = new System.Drawing.Point(8, 44);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(192, 13);
            this.m_labelDescription.TabIndex = 2;
            this.m_labelDescription.Text = "Specify a location for the snapshot:";
            // 
            // OfflinePanel
            // 
            this.Controls.Add(this.m_labelDescription);
            this.Controls.Add(this.m_btnBrowse);
            this.Controls.Add(this.m_txtPath);
            this.Name = "OfflinePanel";
            this.Size = new System.Drawing.Size(228, 140);
            this.ResumeLayout(false);
        }
        #endregion
        private void initializeResource()
        {
            try
            {
                // InitializeResource
                this.m_openFileDialog.Title = "Open Snapshot";
                this.m_openFileDialog.DefaultExt = Settings.GetResString("snapshotFileExt");
                this.m_openFileDialog.Filter = Settings.GetResString("snapshotFileFilter");
                this.m_openFileDialog.FilterIndex = 0;
                m_labelDescription.Text = Settings.GetResString("m_labelDescription");
                m_btnBrowse.Text = Settings.GetResString("m_btnBrowse");
            }
            catch {}        
        }

        #region Util
        private string getDefaultPath()
        {
            string path = System.IO.Path.Combine(Settings.ApplicationDataRoot, "Snapshots");
            try
            {
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
            }
            catch {}
            return path;
        }
        #endregion
        #region Event Handlers

        private void m_btnBrowse_Click(object sender, System.EventArgs e)
        {
            string text = m_txtPath.Text.Trim();
            if (text != string.Empty)
            {
                string directory = System.IO.Path.GetDirectoryName(text);
                string file = System.IO.Path.GetFileName(text);

                if (directory == string.Empty || !System.IO.Directory.Exists(directory))
                {
                    directory = getDefaultPath();
                }
                m_openFileDialog.FileName = System.IO.Path.Combine(directory, file);
            }
            else
            {
                m_openFileDialog.FileName = string.Empty;
                m_openFileDialog.InitialDirectory = getDefaultPath();
            }

            if (m_openFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                m_txtPath.Text = m_openFileDialog.FileName;
            }
        }
        #endregion
    }
}

/*
 * Provides the Save step of the synchronization wizard, where the user picks a file and the
 * generated synchronization script is written to it. Arriving forward fills the file box with a
 * default path built from the two server names and the current time, and the Browse button seeds a
 * save dialog from the box. Editing the box raises OnChanged so the wizard can re-check IsValid.
 * Moving forward is intercepted in OnDeselecting: the normal step change is cancelled, the script
 * is saved, and only a successful save jumps to the Finish step.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;
using Quest.DBAdmin.Common.UI;

#endregion

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	public class SyncronizeSave : WizardControl
	{
        private TextBox m_boxFileName;
        private Button m_btnBrowse;
        private SaveFileDialog m_dlgSaveFile;
        private Label m_lblTitle;

        /// <summary>
        /// Set while OnDeselecting handles a forward move; a call arriving while it is set skips
        /// saving, is not cancelled, and just clears the flag.
        /// </summary>
        bool m_deselecting;

        public SyncronizeSave()
		{
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // Create step description.
            this.StepName = "Save";
            this.Caption = "Save";
            this.BannerCaption = "Save synchronization script";
            this.BannerText = "Please, set file name in wich synchronization script will be saved.";
            this.HelpPageName = string.Empty;
            // Set text for ui elements.
            m_lblTitle.Text = "File name:";
            m_btnBrowse.Text = "&Browse...";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_boxFileName = new System.Windows.Forms.TextBox();
            this.m_btnBrowse = new System.Windows.Forms.Button();
            this.m_dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.AutoSize = true;
            this.m_lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_lblTitle.Location = new System.Drawing.Point(11, 11);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(67, 18);
            this.m_lblTitle.TabIndex = 3;
            this.m_lblTitle.Text = "File name:";
            // 
            // m_boxFileName
            // 
            this.m_boxFileName.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_boxFileName.Location = new System.Drawing.Point(11, 29);
            this.m_boxFileName.Name = "m_boxFileName";
            this.m_boxFileName.Size = new System.Drawing.Size(506, 22);
            this.m_boxFileName.TabIndex = 4;
            this.m_boxFileName.Text = "";
            this.m_boxFileName.TextChanged += new System.EventHandler(this.m_boxFileName_TextChanged);
            // 
            // m_btnBrowse
            // 
            this.m_btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowse.Location = new System.Drawing.Point(439, 51);
            this.m_btnBrowse.Name = "m_btnBrowse";
            this.m_btnBrowse.Size = new System.Drawing.Size(78, 23);
            this.m_btnBrowse.TabIndex = 5;
            this.m_btnBrowse.Text = "&Browse...";
            this.m_btnBrowse.Click += new System.EventHandler(this.m_btnBrowse_Click);
            // 
            // m_dlgSaveFile
            // 
            this.m_dlgSaveFile.DefaultExt = "sql";
            this.m_dlgSaveFile.Filter = "SQL script files (*.sql)|*.sql|All files (*.*)|*.*";
            this.m_dlgSaveFile.FilterIndex = 0;
            this.m_dlgSaveFile.Title = "Save synchronization script";
            // 
            // SyncronizeSave
            // 
            this.Controls.Add(this.m_btnBrowse);
            this.Controls.Add(this.m_boxFileName);
            this.Controls.Add(this.m_lblTitle);
            this.DockPadding.Left = 11;
            this.DockPadding.Right = 11;
            this.DockPadding.Top = 11;
            this.Name = "SyncronizeSave";
            this.Size = new System.Drawing.Size(528, 256);
            this.ResumeLayout(false);

        }
        #endregion

        #region Synchronization wizard events handlers

        public override void OnFirstSelect()
        {
            // Initialize wizard top banner
            this.TopBanner = wizard.TopBannerList.Images[5];
        }

        public override void OnSelected(WizardControlEventArgs e)
        {
            // Arriving backward keeps whatever name is already in the box.
            if(e.Direction == WizardDirection.Forward)
            {
                // Generate default file name and put it into m_boxFileName.
                m_boxFileName.Text = Path.Combine(defaultFilePath, defaultFileName);
            }
            wizard.Refresh();
        }

        public override void OnDeselecting(WizardControlEventArgs e)
        {
            if(!m_deselecting)
            {
                if(e.Direction == WizardDirection.Forward)
                {
                    m_deselecting = true;
                    // Cancelling first means a failed save leaves the user on this step; reaching
                    // Finish happens only through SelectStep below.
                    e.Cancel = true;
                    try
                    {
                        // saveScript shows its own errors and returns false, so the catch below
                        // only sees exceptions raised by SelectStep.
                        if (saveScript())
                        {
                            wizard.SelectStep("Finish");
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } // end try catch
                    m_deselecting = false;
                } // end if
                else
                {
                    base.OnDeselecting (e);
                } // end else
            } // end if
            else
            {
                m_deselecting = false;
            } // end else
        }

        #endregion

        public override bool IsValid(ValidationMode mode)
        {
            // Return true if public properties are not inited
            if (wizard.Params == null)
            {
                return true;
            } // end if
            // With no parameters set the step always reports valid; otherwise a name made only of
            // spaces counts as empty.
            return m_boxFileName.Text.Trim() != string.Empty;
        }

        private SyncronizeWizard wizard
        {
            get
            {
                // Yields null when the hosting form is not a SyncronizeWizard, and every member
                // access through it would then throw.
                return WizardForm as SyncronizeWizard;
            } // end get
        }

        /// <summary>
        /// Backslashes in server names become '$' so they do not act as folder separators. For
        /// example, back server HOST\SQL1 and sync server DB2 give 'HOST$SQL1 - DB2
        /// (timestamp).sql'. The time uses dots because colons are not allowed in Windows file
        /// names.
        /// </summary>
        private string defaultFileName
        {
            get
            {
                // Return default file name
                return wizard.Params.BackServer.ServerName.Replace("\\", "$") +
                    " - " + wizard.Params.SyncServer.ServerName.Replace("\\", "$") +
                    " (" + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss") + ").sql";
            } // end get
        }

        private string defaultFilePath
        {
            get
            {
                // Return default file path
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            } // end get
        }

        private bool saveScript()
        {
            // Save syncronization script
            try
            {
                // Create stream writer
                StreamWriter writer = File.CreateText(m_boxFileName.Text);
                // File.CreateText creates or overwrites the file. The finally closes the writer
                // even when writing fails, and the outer catch turns any error into a message and
                // a false result.
                try
                {
                    // Write sync script
                    writer.Write(wizard.Params.SyncScript);
                }
                finally
                {
                    // Close stream
                    writer.Close();
                } // end try finally
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Return false
                return false;
            } // end try catch
            // Return true
            return true;
        }

        #region Form controls event handlers

        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            // Show save file dialog
            if(m_boxFileName.Text.Trim() == string.Empty)
            {
                // A blank box gets the default name with no folder.
                m_dlgSaveFile.FileName = defaultFileName;
            }
            else
            {
                string path = Path.GetDirectoryName(m_boxFileName.Text);
                // GetDirectoryName returns an empty string for a bare name and null for a root
                // path. In both cases, or when the folder does not exist, only the file name is
                // passed on, so C:\missing\a.sql becomes a.sql.
                if (path != string.Empty && Directory.Exists(path))
                {
                    m_dlgSaveFile.FileName = m_boxFileName.Text;
                }
                else
                {
                    m_dlgSaveFile.FileName = Path.GetFileName(m_boxFileName.Text);
                } // end if else
            } // end if else
            if(m_dlgSaveFile.ShowDialog(this) == DialogResult.OK)
            {
                m_boxFileName.Text = m_dlgSaveFile.FileName;
            } // end if
        }

        private void m_boxFileName_TextChanged(object sender, EventArgs e)
        {
            // Fire event for buttons state updating
            this.OnChanged(new WizardControlEventArgs(this));
        }

        #endregion
    }
}

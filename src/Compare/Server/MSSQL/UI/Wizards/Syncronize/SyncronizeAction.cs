/*
 * Lets the user choose what to do with a generated synchronization script and previews it in a
 * read-only SQL editor. On forward entry the step loads the script from the wizard's Params. On
 * forward exit it cancels the default navigation and goes to the Execute or Finish step itself,
 * first handing the script to an external editor if that option is chosen. It also adds a save
 * button to the wizard's button row, shown only while this step is active. All state is reached
 * through the owning SyncronizeWizard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Quest.Compare.Server.MSSQL.PL;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.DBAdmin.Common.UI;

using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	/// <summary>
	/// Summary description for SyncronizeAction.
	/// </summary>
    public class SyncronizeAction : WizardControl
    {
        private System.Windows.Forms.Panel m_pnlActions;
        private System.Windows.Forms.Panel m_pnlScript;
        private System.Windows.Forms.RadioButton m_btnSaveOnDisk;
        private System.Windows.Forms.RadioButton m_btnExecute;
        private System.Windows.Forms.RadioButton m_btnOpenInQueryAnalyzer;
        private System.Windows.Forms.RadioButton m_btnOpenInToad;
        private System.Windows.Forms.RadioButton m_btnSchedule;
        private System.Windows.Forms.Label m_lblTitle;
        private System.Windows.Forms.SaveFileDialog m_dlgSaveFile;
        private SyntaxEditorAdv m_sqlScript;

        /// <summary>
        /// Set while OnDeselecting steers the wizard to another step; a nested OnDeselecting that
        /// arrives while it is set only clears it, so the step change that was started goes
        /// through.
        /// </summary>
        private bool m_deselecting = false;

        public SyncronizeAction()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            base.StepName = "Action";
            base.Caption = Settings.GetResString("SynchronizeActionCaption");
            base.BannerCaption = Settings.GetResString("SynchronizeActionBannerCaption");
            base.BannerText = Settings.GetResString("SynchronizeActionBannerText");
            base.HelpPageName = "/Server_Compare/Script_Generation_Complete.htm";

            this.m_lblTitle.Text = Settings.GetResString("StepAction1");

            // The editor is built here rather than in InitializeComponent; BringToFront keeps it
            // above anything else docked in the panel, and ReadOnly stops the preview from being
            // edited.
            m_sqlScript = new SyntaxEditorAdv();
            this.m_pnlScript.Controls.Add(m_sqlScript);
            m_sqlScript.Dock = DockStyle.Fill;
            m_sqlScript.BringToFront();
            m_sqlScript.SetSettings(DBAdmin.Common.UI.SyntaxEditorAdv.Settings.ReadOnly | DBAdmin.Common.UI.SyntaxEditorAdv.Settings.AutoOutlining | DBAdmin.Common.UI.SyntaxEditorAdv.Settings.IndicatorMarginOff);
            m_sqlScript.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.None;
            // A language object from LanguageKeeper takes priority; without one the editor uses
            // the stock SQL highlighting.
            if (LanguageKeeper.Lang != null)
                m_sqlScript.SetSyntaxLanguage(SyntaxLanguages.Language.TOAD_LANG, true, LanguageKeeper.Lang);
            else
                m_sqlScript.SetSyntaxLanguage(SyntaxLanguages.Language.SQL, true);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_pnlActions = new System.Windows.Forms.Panel();
            this.m_btnSchedule = new System.Windows.Forms.RadioButton();
            this.m_btnOpenInToad = new System.Windows.Forms.RadioButton();
            this.m_btnOpenInQueryAnalyzer = new System.Windows.Forms.RadioButton();
            this.m_btnExecute = new System.Windows.Forms.RadioButton();
            this.m_btnSaveOnDisk = new System.Windows.Forms.RadioButton();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_pnlScript = new System.Windows.Forms.Panel();
            this.m_dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.m_pnlActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlActions
            // 
            this.m_pnlActions.Controls.Add(this.m_btnSchedule);
            this.m_pnlActions.Controls.Add(this.m_btnOpenInToad);
            this.m_pnlActions.Controls.Add(this.m_btnOpenInQueryAnalyzer);
            this.m_pnlActions.Controls.Add(this.m_btnExecute);
            this.m_pnlActions.Controls.Add(this.m_btnSaveOnDisk);
            this.m_pnlActions.Controls.Add(this.m_lblTitle);
            this.m_pnlActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlActions.Location = new System.Drawing.Point(0, 0);
            this.m_pnlActions.Name = "m_pnlActions";
            this.m_pnlActions.Size = new System.Drawing.Size(552, 72);
            this.m_pnlActions.TabIndex = 0;
            this.m_pnlActions.Resize += new System.EventHandler(this.m_pnlActions_Resize);
            // 
            // m_btnSchedule
            // 
            this.m_btnSchedule.Enabled = false;
            this.m_btnSchedule.Location = new System.Drawing.Point(272, 44);
            this.m_btnSchedule.Name = "m_btnSchedule";
            this.m_btnSchedule.Size = new System.Drawing.Size(72, 16);
            this.m_btnSchedule.TabIndex = 6;
            this.m_btnSchedule.Text = "Schedule script for execute";
            this.m_btnSchedule.Visible = false;
            // 
            // m_btnOpenInToad
            // 
            this.m_btnOpenInToad.Checked = true;
            this.m_btnOpenInToad.Location = new System.Drawing.Point(8, 24);
            this.m_btnOpenInToad.Name = "m_btnOpenInToad";
            this.m_btnOpenInToad.Size = new System.Drawing.Size(223, 16);
            this.m_btnOpenInToad.TabIndex = 5;
            this.m_btnOpenInToad.TabStop = true;
            this.m_btnOpenInToad.Text = "Open script with Toad";
            // 
            // m_btnOpenInQueryAnalyzer
            // 
            this.m_btnOpenInQueryAnalyzer.Location = new System.Drawing.Point(376, 44);
            this.m_btnOpenInQueryAnalyzer.Name = "m_btnOpenInQueryAnalyzer";
            this.m_btnOpenInQueryAnalyzer.Size = new System.Drawing.Size(60, 16);
            this.m_btnOpenInQueryAnalyzer.TabIndex = 4;
            this.m_btnOpenInQueryAnalyzer.Text = "Open script with SQL editor";
            this.m_btnOpenInQueryAnalyzer.Visible = false;
            // 
            // m_btnExecute
            // 
            this.m_btnExecute.Location = new System.Drawing.Point(264, 24);
            this.m_btnExecute.Name = "m_btnExecute";
            this.m_btnExecute.Size = new System.Drawing.Size(223, 16);
            this.m_btnExecute.TabIndex = 3;
            this.m_btnExecute.Text = "Run script immediately";
            // 
            // m_btnSaveOnDisk
            // 
            this.m_btnSaveOnDisk.Enabled = false;
            this.m_btnSaveOnDisk.Location = new System.Drawing.Point(20, 44);
            this.m_btnSaveOnDisk.Name = "m_btnSaveOnDisk";
            this.m_btnSaveOnDisk.Size = new System.Drawing.Size(223, 16);
            this.m_btnSaveOnDisk.TabIndex = 2;
            this.m_btnSaveOnDisk.Text = "Take no action";
            this.m_btnSaveOnDisk.Visible = false;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTitle.Location = new System.Drawing.Point(11, 0);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(487, 20);
            this.m_lblTitle.TabIndex = 1;
            this.m_lblTitle.Text = "SQL script is ready to be used, please choose action:";
            // 
            // m_pnlScript
            // 
            this.m_pnlScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlScript.DockPadding.Left = 11;
            this.m_pnlScript.DockPadding.Right = 11;
            this.m_pnlScript.Location = new System.Drawing.Point(0, 72);
            this.m_pnlScript.Name = "m_pnlScript";
            this.m_pnlScript.Size = new System.Drawing.Size(552, 248);
            this.m_pnlScript.TabIndex = 1;
            // 
            // SyncronizeAction
            // 
            this.Controls.Add(this.m_pnlScript);
            this.Controls.Add(this.m_pnlActions);
            this.Name = "SyncronizeAction";
            this.Size = new System.Drawing.Size(552, 320);
            this.m_pnlActions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Every use of Params goes through this cast, so the step must be hosted by a
        /// SyncronizeWizard.
        /// </summary>
        private SyncronizeWizard wizard
        {
            get { return WizardForm as SyncronizeWizard; }
        }

        private string defaultFileName
        {
            // For servers "HOST\INST" and "SRV2" this gives "HOST$INST - SRV2 (yyyy-MM-dd
            // HH.mm.ss).sql"; backslashes become $ and the time uses dots because backslash and
            // colon are not valid in file names.
            get { return wizard.Params.BackServer.ServerName.Replace("\\", "$") + " - " + wizard.Params.SyncServer.ServerName.Replace("\\", "$") + " (" + DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss") + ").sql"; }
        }

        private string defaultFilePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
        }

        /// <summary>
        /// A label from Settings overrides the option text; otherwise the text depends on
        /// wizard.IsInTOAD.
        /// </summary>
        public override void OnFirstSelect()
        {
            if (Settings.LabelExternalWizardOpen == string.Empty)
            {
                if (wizard.IsInTOAD)
                {
                    this.m_btnOpenInToad.Text = "Open script with Toad";
                }
                else
                {
                    this.m_btnOpenInToad.Text = "Open script with SQL editor";
                }
            }
            else
            {
                this.m_btnOpenInToad.Text = Settings.LabelExternalWizardOpen;
            }
            base.TopBanner = wizard.TopBannerList.Images[4];
            AddButton();
        }

        public override void OnSelected(WizardControlEventArgs e)
        {
            // The shared save button is shown only while this step is selected; OnDeselecting
            // hides it again.
            btnSaveScript.Enabled = true;
            btnSaveScript.Visible = true;
            if (e.Direction == WizardDirection.Forward)
            {
                // A non-empty OpenSnapshot disables the run option, and if that option was checked
                // the check moves to the open option so a disabled choice is never selected.
                if (wizard.Params.SyncServer.OpenSnapshot != string.Empty)
                {
                    m_btnExecute.Enabled = false;
                    if (m_btnExecute.Checked)
                    {
                        m_btnExecute.Checked = false;
                        m_btnOpenInToad.Checked = true;
                    }
                }
                else
                    m_btnExecute.Enabled = true;

                // The placeholder is set and the wizard locked and repainted before SyncScript is
                // read, and the wizard is unlocked only after the script text is in place.
                m_sqlScript.Text = "Loading ...";
                wizard.LockWizard();
                wizard.Refresh();
                m_sqlScript.Text = wizard.Params.SyncScript;
                wizard.UnlockWizard();
            }
            else
                wizard.Refresh();
        }

        public override void OnDeselecting(WizardControlEventArgs e)
        {
            if (btnSaveScript != null)
            {
                btnSaveScript.Enabled = false;
                btnSaveScript.Visible = false;
            }
            if (!m_deselecting)
            {
                // Only forward moves are redirected; backward moves go to the base handler.
                if (e.Direction == WizardDirection.Forward)
                {
                    m_deselecting = true;
                    // The default forward move is cancelled and the target comes from the checked
                    // option. Take-no-action goes to Finish, run goes to Execute, and opening or
                    // scheduling also ends at Finish. With the query-analyzer option checked no
                    // step is selected and the wizard stays here.
                    e.Cancel = true;

                    try
                    {
                        if (m_btnSaveOnDisk.Checked)
                            wizard.SelectStep("Finish");
                        else if (m_btnExecute.Checked)
                            wizard.SelectStep("Execute");
                        else if (!m_btnOpenInQueryAnalyzer.Checked)
                        {
                            if (m_btnOpenInToad.Checked)
                            {
                                // Inside the host application the wizard finishes script
                                // generation itself; otherwise the script file is opened in an
                                // external SQL tool.
                                if (wizard.IsInTOAD)
                                {
                                    openInToad();

                                }
                                else
                                {
                                    openInQueryAnalyzer();
                                }
                                wizard.SelectStep("Finish");
                            }
                            else if (m_btnSchedule.Checked)
                            {
                                openInScheduler();
                                wizard.SelectStep("Finish");
                            }
                            else
                            {
                                MessageBox.Show(this, "Unknown action", Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        // A failed action is reported to the user and the forward move stays
                        // cancelled; the flag is still cleared below.
                        MessageBox.Show(this, Ex.Message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    m_deselecting = false;
                }
                else
                    base.OnDeselecting(e);
            }
            else
                m_deselecting = false;
        }

        private void openInQueryAnalyzer()
        {
            try
            {
                // The command lines read SyncHistory.SyncFileName, so history is written first
                // when none exists.
                if (wizard.Params.SyncHistory == null)
                {
                    wizard.Params.WriteHistory();
                }

                // Two command lines are built from one connection string: the fallback tool's
                // wraps values in square brackets, and the first tool's quotes them with
                // quoteArgument.
                string isqlwArguments = string.Empty;
                string sqlWbArguments = string.Empty;

                ConnectionOptions connOptions = new ConnectionOptions();
                connOptions.SetConnectionString(wizard.Params.SyncServer.ConnectionString);

                isqlwArguments = isqlwArguments + " -S [" + connOptions.ServerName + "]";
                sqlWbArguments = sqlWbArguments + " -S " + quoteArgument(connOptions.ServerName);
                // SQL logins pass the user name and password to both tools; Windows authentication
                // adds -E only to the fallback command line.
                if (!connOptions.WindowsAuthentication)
                {
                    isqlwArguments = isqlwArguments + " -U [" + connOptions.UserName + "]";
                    sqlWbArguments = sqlWbArguments + " -U " + quoteArgument(connOptions.UserName);
                    isqlwArguments = isqlwArguments + " -P [" + connOptions.Password + "]";
                    sqlWbArguments = sqlWbArguments + " -P " + quoteArgument(connOptions.Password);

                }
                else
                    isqlwArguments = isqlwArguments + " -E";
                isqlwArguments = isqlwArguments + " -f \"" + wizard.Params.SyncHistory.SyncFileName + "\"";
                sqlWbArguments = sqlWbArguments + " \"" + wizard.Params.SyncHistory.SyncFileName + "\"";
                // Any failure to start the first executable falls through to the second; if that
                // fails too, a note goes to Params.Messages instead of an exception.
                try
                {
                    System.Diagnostics.Process.Start("SqlWb.exe", sqlWbArguments);
                }
                catch
                {
                    // 2005 tools not installed try launching isqlw
                    try
                    {
                        System.Diagnostics.Process.Start("isqlw.exe", isqlwArguments);
                    }
                    catch
                    {
                        wizard.Params.Messages.Append("\nScript can't be opened with Management Studio or with Query Analyzer.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the launch attempts, such as while writing history or parsing
                // the connection string, are logged at Error level and are not shown to the user.
                Settings.LoggerWrite(ex.Message, SeverityLevels.Error); 

            }
        }

        /// <summary>
        /// Quotes a value so Windows command-line parsing returns it unchanged. Backslashes are
        /// counted rather than written at once: before a quote they become 2n+1, elsewhere they
        /// stay n. For a\"b, the one backslash before the quote becomes 3, giving "a\\\"b". Null is
        /// treated as empty and gives "".
        /// </summary>
        private static string quoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                sb.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(ch);
            }
            // Trailing backslashes are doubled so they don't escape the closing quote: C:\dir\
            // becomes "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            return sb.Append('"').ToString();
        }

        private void openInToad()
        {
            wizard.FinishScriptGeneration();
        }

        private void openInScheduler()
        {
            throw new Exception("Action not available");
        }

        /// <summary>
        /// Creates or overwrites the file with SyncScript, and the finally block closes the writer
        /// even if the write throws. On failure it shows the error and returns false.
        /// </summary>
        private bool saveScript(string fileName)
        {
            try
            {
                StreamWriter sw = File.CreateText(fileName);
                try
                {
                    sw.Write(wizard.Params.SyncScript);
                }
                finally
                {
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            return true;
        }

        private void m_pnlActions_Resize(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// One save button per step instance; AddButton places it in the wizard's button row.
        /// </summary>
        Button btnSaveScript = new Button();

        /// <summary>
        /// The button goes into the same container as the wizard's btnHelp, sized like it at its
        /// height and at x = 11, so a control of that name must exist. The Contains check means
        /// repeated calls add the button and hook Click only once.
        /// </summary>
        private void AddButton()
        {
            Control btnHelp = FindControl(wizard, "btnHelp");
            Control container = btnHelp.Parent;
            if (container.Contains(btnSaveScript))
            {
                return;
            }
            else
            {
                btnSaveScript.Name = "btnSaveScript";
                btnSaveScript.Text = Settings.GetResString("btnSaveScript");
                btnSaveScript.FlatStyle = FlatStyle.System;

                btnSaveScript.Width = btnHelp.Width;
                btnSaveScript.Height = btnHelp.Height;
                btnSaveScript.Click += new EventHandler(btnSaveScript_Click);
                btnSaveScript.Location = new Point(11, btnHelp.Location.Y);
                container.Controls.Add(btnSaveScript);
                btnSaveScript.BringToFront();
            }
        }

        private void btnSaveScript_Click(object sender, EventArgs e)
        {
            // The default name is built at click time, so its timestamp is current.
            m_dlgSaveFile.FileName = Path.Combine(defaultFilePath, defaultFileName);
            if (m_dlgSaveFile.ShowDialog() == DialogResult.OK)
            {
                saveScript(m_dlgSaveFile.FileName);
            }
        }

        /// <summary>
        /// Depth-first search by Name through nested Controls; returns the first match in child
        /// order, or null if there is none.
        /// </summary>
        private Control FindControl(Control container, string name)
        {
            foreach (Control component in container.Controls)
            {
                if (component.Name != null && component.Name == name)
                {
                    return component;
                }
                Control found = FindControl(component, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

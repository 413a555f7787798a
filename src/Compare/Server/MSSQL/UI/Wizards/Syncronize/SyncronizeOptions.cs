/*
 * A wizard step that keeps wizard.Params.SyncOptions and four check boxes in step with each other,
 * and shows an example script for the current flags. OnFirstSelect sets the default flags.
 * OnSelected copies the flags into the boxes. Each box change rebuilds the flags from all four
 * boxes and refreshes the example.
 */
using System;
using System.Windows.Forms;

using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;

using Quest.DBAdmin.Common.UI;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.SyncManager;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
    /// <summary>
    /// Wizard step where the user chooses how the script is generated; an example script shows
    /// what the chosen options change.
    /// </summary>
    public class SyncronizeOptions : WizardControl
    {
        private System.Windows.Forms.CheckBox m_checkHeaders;
        private System.Windows.Forms.CheckBox m_checkDropHeaders;
        private System.Windows.Forms.CheckBox m_checkDepends;
        private System.Windows.Forms.CheckBox m_checkDropAndCreate;
        private System.Windows.Forms.Label m_lblExample;
        private SyntaxEditorAdv m_example;

        public SyncronizeOptions()
        {
            InitializeComponent();

            StepName = "Options";
            Caption = "Options";
            BannerCaption = "Synchronization Options";
            BannerText = "Choose how the synchronization script is generated.";
            HelpPageName = "/Server_Compare/Synchronize.htm";

            // The example editor is created in code after InitializeComponent and placed under the
            // "Example:" label.
            m_example = new SyntaxEditorAdv();
            m_example.SetSettings(SyntaxEditorAdv.Settings.ReadOnly | SyntaxEditorAdv.Settings.IndicatorMarginOff);
            m_example.SetSyntaxLanguage(SyntaxLanguages.Language.SQL, true);
            m_example.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_example.Location = new System.Drawing.Point(28, 132);
            m_example.Size = new System.Drawing.Size(446, 140);
            Controls.Add(m_example);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.m_checkHeaders = new System.Windows.Forms.CheckBox();
            this.m_checkDropHeaders = new System.Windows.Forms.CheckBox();
            this.m_checkDepends = new System.Windows.Forms.CheckBox();
            this.m_checkDropAndCreate = new System.Windows.Forms.CheckBox();
            this.m_lblExample = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_checkHeaders
            // 
            this.m_checkHeaders.Location = new System.Drawing.Point(28, 8);
            this.m_checkHeaders.Name = "m_checkHeaders";
            this.m_checkHeaders.Size = new System.Drawing.Size(446, 20);
            this.m_checkHeaders.TabIndex = 0;
            this.m_checkHeaders.Text = "Include descriptive &headers";
            this.m_checkHeaders.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
            // 
            // m_checkDropHeaders
            // 
            this.m_checkDropHeaders.Location = new System.Drawing.Point(28, 32);
            this.m_checkDropHeaders.Name = "m_checkDropHeaders";
            this.m_checkDropHeaders.Size = new System.Drawing.Size(446, 20);
            this.m_checkDropHeaders.TabIndex = 1;
            this.m_checkDropHeaders.Text = "Include headers for &dropped objects";
            this.m_checkDropHeaders.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
            // 
            // m_checkDepends
            // 
            this.m_checkDepends.Location = new System.Drawing.Point(28, 56);
            this.m_checkDepends.Name = "m_checkDepends";
            this.m_checkDepends.Size = new System.Drawing.Size(446, 20);
            this.m_checkDepends.TabIndex = 2;
            this.m_checkDepends.Text = "Also create the &objects the selected objects depend on";
            this.m_checkDepends.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
            // 
            // m_checkDropAndCreate
            // 
            this.m_checkDropAndCreate.Location = new System.Drawing.Point(28, 80);
            this.m_checkDropAndCreate.Name = "m_checkDropAndCreate";
            this.m_checkDropAndCreate.Size = new System.Drawing.Size(446, 20);
            this.m_checkDropAndCreate.TabIndex = 3;
            this.m_checkDropAndCreate.Text = "Drop and &re-create objects that can not be altered";
            this.m_checkDropAndCreate.CheckedChanged += new System.EventHandler(this.option_CheckedChanged);
            // 
            // m_lblExample
            // 
            this.m_lblExample.Location = new System.Drawing.Point(28, 112);
            this.m_lblExample.Name = "m_lblExample";
            this.m_lblExample.Size = new System.Drawing.Size(446, 16);
            this.m_lblExample.TabIndex = 4;
            this.m_lblExample.Text = "Example:";
            // 
            // SyncronizeOptions
            // 
            this.Controls.Add(this.m_checkHeaders);
            this.Controls.Add(this.m_checkDropHeaders);
            this.Controls.Add(this.m_checkDepends);
            this.Controls.Add(this.m_checkDropAndCreate);
            this.Controls.Add(this.m_lblExample);
            this.Name = "SyncronizeOptions";
            this.Size = new System.Drawing.Size(500, 280);
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Null when the hosting form is not a SyncronizeWizard.
        /// </summary>
        private SyncronizeWizard wizard
        {
            get { return this.WizardForm as SyncronizeWizard; }
        }

        #endregion

        #region Events

        public override void OnFirstSelect()
        {
            TopBanner = wizard.TopBannerList.Images[1];
            // Headers and the objects the selection depends on are included unless the user
            // turns them off.
            wizard.Params.SyncOptions = SyncOptions.GenerateDescriptiveHeaders | SyncOptions.CreateDependenceObjects | SyncOptions.CompareDepends;
        }

        public override void OnSelected(WizardControlEventArgs e)
        {
            // The flags are read into a local first. Each Checked assignment below that changes a
            // box fires option_CheckedChanged, which overwrites Params from the boxes set so far.
            SyncOptions options = wizard.Params.SyncOptions;
            m_checkHeaders.Checked = (options & SyncOptions.GenerateDescriptiveHeaders) != 0;
            m_checkDropHeaders.Checked = (options & SyncOptions.GenerateDropHeaders) != 0;
            // Only CompareDepends is tested here, though the box sets two flags when checked.
            m_checkDepends.Checked = (options & SyncOptions.CompareDepends) != 0;
            m_checkDropAndCreate.Checked = (options & SyncOptions.DropAndCreateObject) != 0;
            showExample();
        }

        private void option_CheckedChanged(object sender, EventArgs e)
        {
            // Without a hosting wizard there are no Params to update.
            if (wizard == null)
                return;
            // Rebuilt from scratch, so any flag outside these four boxes is cleared. For example,
            // with only headers checked the result is GenerateDescriptiveHeaders alone.
            SyncOptions options = SyncOptions.Empty;
            if (m_checkHeaders.Checked)
                options |= SyncOptions.GenerateDescriptiveHeaders;
            if (m_checkDropHeaders.Checked)
                options |= SyncOptions.GenerateDropHeaders;
            // One box sets both dependency flags, so a checked box gives the same pair the
            // defaults use.
            if (m_checkDepends.Checked)
                options |= SyncOptions.CreateDependenceObjects | SyncOptions.CompareDepends;
            if (m_checkDropAndCreate.Checked)
                options |= SyncOptions.DropAndCreateObject;
            wizard.Params.SyncOptions = options;
            showExample();
        }

        private void showExample()
        {
            // The script is regenerated from the flags just stored, so the preview follows every
            // box change.
            m_example.Text = SyncManager.GetExampleScript(wizard.Params.SyncOptions);
        }

        #endregion
    }
}

/*
 * Shows a modal options dialog with three tabs: general application settings, which server object
 * types to register, and which property kinds to ignore during comparison. The constructor builds
 * the controls and then calls loadData, which copies the values from Settings and the flag enums
 * in Settings.Project into the checkboxes, radio buttons and the numeric spinner. Nothing is
 * written back until OK is clicked: btnOk_Click calls saveData, which turns each control back into
 * a flag bit or value and then persists the project. Cancel only closes the form, so every edit
 * made on screen is dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.UI.Dialogs {
	/// <summary>
	/// The designer sets AcceptButton to btnOk and CancelButton to btnCancel, so Enter goes through
	/// the same save path as clicking OK, and Escape closes without saving.
	/// </summary>
	public class OptionsDialog2 : Form 	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage m_tabRegistration;
		private System.Windows.Forms.TabPage m_tabCompare;
		private System.Windows.Forms.CheckBox m_checkIgnoreDate;
		private System.Windows.Forms.CheckBox m_checkConfiguration;
		private System.Windows.Forms.CheckBox m_checkMetadata;
		private System.Windows.Forms.CheckBox m_checkLocalPackages;
		private System.Windows.Forms.CheckBox m_checkLogins;
		private System.Windows.Forms.CheckBox m_checkOperators;
		private System.Windows.Forms.CheckBox m_checkRoles;
		private System.Windows.Forms.CheckBox m_checkAlerts;
		private System.Windows.Forms.CheckBox m_checkJobs;
		private System.Windows.Forms.CheckBox m_checkLinked;
		private System.Windows.Forms.CheckBox m_checkIgnoreCreator;
		private System.Windows.Forms.CheckBox m_checkIgnoreIdent;
		private System.Windows.Forms.CheckBox m_checkIgnoreActivity;
		private System.Windows.Forms.CheckBox m_checkIgnoreVersion;
		private System.Windows.Forms.Panel pnlbottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnOk;

		private System.Windows.Forms.CheckBox m_checkSqlServerAgent;
		private System.Windows.Forms.CheckBox m_checkDatabases;
		private System.Windows.Forms.CheckBox m_checkMessages;
		private System.Windows.Forms.CheckBox m_checkCategories;
		private System.Windows.Forms.PictureBox m_pictureBoxReg;
		private System.Windows.Forms.PictureBox m_pictureBoxCompare;
		private System.Windows.Forms.Label lbl2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblRegText;
		private System.Windows.Forms.TabPage m_tabSettings;
		private System.Windows.Forms.PictureBox m_pictureSettings;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox m_checkUseHiLight;
		private System.Windows.Forms.CheckBox m_checkSavePwd;
		private System.Windows.Forms.CheckBox m_recentFiles;
		/// <summary>
		/// Spinner for the recent-files count. The designer limits it to 1 through 10 with a
		/// default of 5, so 0 ("off") cannot be stored here and is shown by m_recentFiles being
		/// unchecked instead.
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_numericUpDown;
		private System.Windows.Forms.Label m_lblenties;
		private System.Windows.Forms.CheckBox m_connectOnStart;
		private System.Windows.Forms.Label lblGeneralText;
		private System.Windows.Forms.Label lblCompareText;
		/// <summary>
		/// The radio pair m_radioAll and m_radioExisting stands for the RegistrationType.Databases
		/// bit of Settings.Project.IgnoreNotExists. All means the bit is clear, and Existing means
		/// it is set.
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioAll;
		private System.Windows.Forms.RadioButton m_radioExisting;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <summary>
		/// The order matters. The controls must exist before any text or value is assigned. The
		/// CheckedChanged handler is attached before loadData, so the spinner follows the checkbox
		/// whenever loadData changes it. initResource runs last, so its localized strings replace
		/// the texts the designer loaded.
		/// </summary>
		public OptionsDialog2() {
			InitializeComponent();

			// The title is fixed here and overrides the title taken from the form's resource file.
			this.Text = "Options";

			btnCancel.Text = Settings.GetResString("btnCancel");
			btnOk.Text = Settings.GetResString("btnOK");
			m_recentFiles.CheckedChanged += new EventHandler(m_recentFiles_CheckedChanged);
			loadData();

			initResource();
		}

		/// <summary>
		/// Overwrites the three tab captions and their heading labels with strings looked up
		/// through Settings.GetResString by key.
		/// </summary>
		private void initResource() {
			m_tabSettings.Text = Settings.GetResString("lblGeneral");
			m_tabCompare.Text = Settings.GetResString("tabCompare");
			m_tabRegistration.Text = Settings.GetResString("tabObjects");

			lblGeneralText.Text = Settings.GetResString("lblGeneralText");
			lblRegText.Text = Settings.GetResString("lblRegText");
			lblCompareText.Text = Settings.GetResString("lblCompareText");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionsDialog2));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.m_tabSettings = new System.Windows.Forms.TabPage();
			this.m_connectOnStart = new System.Windows.Forms.CheckBox();
			this.m_lblenties = new System.Windows.Forms.Label();
			this.m_numericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_recentFiles = new System.Windows.Forms.CheckBox();
			this.m_checkSavePwd = new System.Windows.Forms.CheckBox();
			this.m_checkUseHiLight = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lblGeneralText = new System.Windows.Forms.Label();
			this.m_pictureSettings = new System.Windows.Forms.PictureBox();
			this.m_tabRegistration = new System.Windows.Forms.TabPage();
			this.m_radioExisting = new System.Windows.Forms.RadioButton();
			this.m_radioAll = new System.Windows.Forms.RadioButton();
			this.m_checkCategories = new System.Windows.Forms.CheckBox();
			this.lblRegText = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_pictureBoxReg = new System.Windows.Forms.PictureBox();
			this.m_checkMessages = new System.Windows.Forms.CheckBox();
			this.m_checkDatabases = new System.Windows.Forms.CheckBox();
			this.m_checkSqlServerAgent = new System.Windows.Forms.CheckBox();
			this.m_checkLinked = new System.Windows.Forms.CheckBox();
			this.m_checkAlerts = new System.Windows.Forms.CheckBox();
			this.m_checkJobs = new System.Windows.Forms.CheckBox();
			this.m_checkOperators = new System.Windows.Forms.CheckBox();
			this.m_checkRoles = new System.Windows.Forms.CheckBox();
			this.m_checkLogins = new System.Windows.Forms.CheckBox();
			this.m_checkLocalPackages = new System.Windows.Forms.CheckBox();
			this.m_checkMetadata = new System.Windows.Forms.CheckBox();
			this.m_checkConfiguration = new System.Windows.Forms.CheckBox();
			this.m_tabCompare = new System.Windows.Forms.TabPage();
			this.lblCompareText = new System.Windows.Forms.Label();
			this.lbl2 = new System.Windows.Forms.Label();
			this.m_pictureBoxCompare = new System.Windows.Forms.PictureBox();
			this.m_checkIgnoreVersion = new System.Windows.Forms.CheckBox();
			this.m_checkIgnoreActivity = new System.Windows.Forms.CheckBox();
			this.m_checkIgnoreCreator = new System.Windows.Forms.CheckBox();
			this.m_checkIgnoreDate = new System.Windows.Forms.CheckBox();
			this.m_checkIgnoreIdent = new System.Windows.Forms.CheckBox();
			this.pnlbottom = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.tabControl.SuspendLayout();
			this.m_tabSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numericUpDown)).BeginInit();
			this.m_tabRegistration.SuspendLayout();
			this.m_tabCompare.SuspendLayout();
			this.pnlbottom.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.AccessibleDescription = resources.GetString("tabControl.AccessibleDescription");
			this.tabControl.AccessibleName = resources.GetString("tabControl.AccessibleName");
			this.tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl.Alignment")));
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
			this.tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl.Appearance")));
			this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
			this.tabControl.Controls.Add(this.m_tabSettings);
			this.tabControl.Controls.Add(this.m_tabRegistration);
			this.tabControl.Controls.Add(this.m_tabCompare);
			this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
			this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
			this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
			this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
			this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
			this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
			this.tabControl.Name = "tabControl";
			this.tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl.Padding")));
			this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
			this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
			this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
			this.tabControl.Text = resources.GetString("tabControl.Text");
			this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
			// 
			// m_tabSettings
			// 
			this.m_tabSettings.AccessibleDescription = resources.GetString("m_tabSettings.AccessibleDescription");
			this.m_tabSettings.AccessibleName = resources.GetString("m_tabSettings.AccessibleName");
			this.m_tabSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_tabSettings.Anchor")));
			this.m_tabSettings.AutoScroll = ((bool)(resources.GetObject("m_tabSettings.AutoScroll")));
			this.m_tabSettings.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_tabSettings.AutoScrollMargin")));
			this.m_tabSettings.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_tabSettings.AutoScrollMinSize")));
			this.m_tabSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_tabSettings.BackgroundImage")));
			this.m_tabSettings.Controls.Add(this.m_connectOnStart);
			this.m_tabSettings.Controls.Add(this.m_lblenties);
			this.m_tabSettings.Controls.Add(this.m_numericUpDown);
			this.m_tabSettings.Controls.Add(this.m_recentFiles);
			this.m_tabSettings.Controls.Add(this.m_checkSavePwd);
			this.m_tabSettings.Controls.Add(this.m_checkUseHiLight);
			this.m_tabSettings.Controls.Add(this.label4);
			this.m_tabSettings.Controls.Add(this.lblGeneralText);
			this.m_tabSettings.Controls.Add(this.m_pictureSettings);
			this.m_tabSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_tabSettings.Dock")));
			this.m_tabSettings.Enabled = ((bool)(resources.GetObject("m_tabSettings.Enabled")));
			this.m_tabSettings.Font = ((System.Drawing.Font)(resources.GetObject("m_tabSettings.Font")));
			this.m_tabSettings.ImageIndex = ((int)(resources.GetObject("m_tabSettings.ImageIndex")));
			this.m_tabSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_tabSettings.ImeMode")));
			this.m_tabSettings.Location = ((System.Drawing.Point)(resources.GetObject("m_tabSettings.Location")));
			this.m_tabSettings.Name = "m_tabSettings";
			this.m_tabSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_tabSettings.RightToLeft")));
			this.m_tabSettings.Size = ((System.Drawing.Size)(resources.GetObject("m_tabSettings.Size")));
			this.m_tabSettings.TabIndex = ((int)(resources.GetObject("m_tabSettings.TabIndex")));
			this.m_tabSettings.Text = resources.GetString("m_tabSettings.Text");
			this.m_tabSettings.ToolTipText = resources.GetString("m_tabSettings.ToolTipText");
			this.m_tabSettings.Visible = ((bool)(resources.GetObject("m_tabSettings.Visible")));
			// 
			// m_connectOnStart
			// 
			this.m_connectOnStart.AccessibleDescription = resources.GetString("m_connectOnStart.AccessibleDescription");
			this.m_connectOnStart.AccessibleName = resources.GetString("m_connectOnStart.AccessibleName");
			this.m_connectOnStart.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_connectOnStart.Anchor")));
			this.m_connectOnStart.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_connectOnStart.Appearance")));
			this.m_connectOnStart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_connectOnStart.BackgroundImage")));
			this.m_connectOnStart.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_connectOnStart.CheckAlign")));
			this.m_connectOnStart.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_connectOnStart.Dock")));
			this.m_connectOnStart.Enabled = ((bool)(resources.GetObject("m_connectOnStart.Enabled")));
			this.m_connectOnStart.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_connectOnStart.FlatStyle")));
			this.m_connectOnStart.Font = ((System.Drawing.Font)(resources.GetObject("m_connectOnStart.Font")));
			this.m_connectOnStart.Image = ((System.Drawing.Image)(resources.GetObject("m_connectOnStart.Image")));
			this.m_connectOnStart.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_connectOnStart.ImageAlign")));
			this.m_connectOnStart.ImageIndex = ((int)(resources.GetObject("m_connectOnStart.ImageIndex")));
			this.m_connectOnStart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_connectOnStart.ImeMode")));
			this.m_connectOnStart.Location = ((System.Drawing.Point)(resources.GetObject("m_connectOnStart.Location")));
			this.m_connectOnStart.Name = "m_connectOnStart";
			this.m_connectOnStart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_connectOnStart.RightToLeft")));
			this.m_connectOnStart.Size = ((System.Drawing.Size)(resources.GetObject("m_connectOnStart.Size")));
			this.m_connectOnStart.TabIndex = ((int)(resources.GetObject("m_connectOnStart.TabIndex")));
			this.m_connectOnStart.Text = resources.GetString("m_connectOnStart.Text");
			this.m_connectOnStart.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_connectOnStart.TextAlign")));
			this.m_connectOnStart.Visible = ((bool)(resources.GetObject("m_connectOnStart.Visible")));
			// 
			// m_lblenties
			// 
			this.m_lblenties.AccessibleDescription = resources.GetString("m_lblenties.AccessibleDescription");
			this.m_lblenties.AccessibleName = resources.GetString("m_lblenties.AccessibleName");
			this.m_lblenties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblenties.Anchor")));
			this.m_lblenties.AutoSize = ((bool)(resources.GetObject("m_lblenties.AutoSize")));
			this.m_lblenties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblenties.Dock")));
			this.m_lblenties.Enabled = ((bool)(resources.GetObject("m_lblenties.Enabled")));
			this.m_lblenties.Font = ((System.Drawing.Font)(resources.GetObject("m_lblenties.Font")));
			this.m_lblenties.Image = ((System.Drawing.Image)(resources.GetObject("m_lblenties.Image")));
			this.m_lblenties.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblenties.ImageAlign")));
			this.m_lblenties.ImageIndex = ((int)(resources.GetObject("m_lblenties.ImageIndex")));
			this.m_lblenties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblenties.ImeMode")));
			this.m_lblenties.Location = ((System.Drawing.Point)(resources.GetObject("m_lblenties.Location")));
			this.m_lblenties.Name = "m_lblenties";
			this.m_lblenties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblenties.RightToLeft")));
			this.m_lblenties.Size = ((System.Drawing.Size)(resources.GetObject("m_lblenties.Size")));
			this.m_lblenties.TabIndex = ((int)(resources.GetObject("m_lblenties.TabIndex")));
			this.m_lblenties.Text = resources.GetString("m_lblenties.Text");
			this.m_lblenties.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblenties.TextAlign")));
			this.m_lblenties.Visible = ((bool)(resources.GetObject("m_lblenties.Visible")));
			this.m_lblenties.Click += new System.EventHandler(this.m_lblenties_Click);
			// 
			// m_numericUpDown
			// 
			this.m_numericUpDown.AccessibleDescription = resources.GetString("m_numericUpDown.AccessibleDescription");
			this.m_numericUpDown.AccessibleName = resources.GetString("m_numericUpDown.AccessibleName");
			this.m_numericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_numericUpDown.Anchor")));
			this.m_numericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_numericUpDown.Dock")));
			this.m_numericUpDown.Enabled = ((bool)(resources.GetObject("m_numericUpDown.Enabled")));
			this.m_numericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("m_numericUpDown.Font")));
			this.m_numericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_numericUpDown.ImeMode")));
			this.m_numericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("m_numericUpDown.Location")));
			this.m_numericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_numericUpDown.Name = "m_numericUpDown";
			this.m_numericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_numericUpDown.RightToLeft")));
			this.m_numericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("m_numericUpDown.Size")));
			this.m_numericUpDown.TabIndex = ((int)(resources.GetObject("m_numericUpDown.TabIndex")));
			this.m_numericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_numericUpDown.TextAlign")));
			this.m_numericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("m_numericUpDown.ThousandsSeparator")));
			this.m_numericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_numericUpDown.UpDownAlign")));
			this.m_numericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.m_numericUpDown.Visible = ((bool)(resources.GetObject("m_numericUpDown.Visible")));
			// 
			// m_recentFiles
			// 
			this.m_recentFiles.AccessibleDescription = resources.GetString("m_recentFiles.AccessibleDescription");
			this.m_recentFiles.AccessibleName = resources.GetString("m_recentFiles.AccessibleName");
			this.m_recentFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_recentFiles.Anchor")));
			this.m_recentFiles.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_recentFiles.Appearance")));
			this.m_recentFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_recentFiles.BackgroundImage")));
			this.m_recentFiles.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_recentFiles.CheckAlign")));
			this.m_recentFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_recentFiles.Dock")));
			this.m_recentFiles.Enabled = ((bool)(resources.GetObject("m_recentFiles.Enabled")));
			this.m_recentFiles.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_recentFiles.FlatStyle")));
			this.m_recentFiles.Font = ((System.Drawing.Font)(resources.GetObject("m_recentFiles.Font")));
			this.m_recentFiles.Image = ((System.Drawing.Image)(resources.GetObject("m_recentFiles.Image")));
			this.m_recentFiles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_recentFiles.ImageAlign")));
			this.m_recentFiles.ImageIndex = ((int)(resources.GetObject("m_recentFiles.ImageIndex")));
			this.m_recentFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_recentFiles.ImeMode")));
			this.m_recentFiles.Location = ((System.Drawing.Point)(resources.GetObject("m_recentFiles.Location")));
			this.m_recentFiles.Name = "m_recentFiles";
			this.m_recentFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_recentFiles.RightToLeft")));
			this.m_recentFiles.Size = ((System.Drawing.Size)(resources.GetObject("m_recentFiles.Size")));
			this.m_recentFiles.TabIndex = ((int)(resources.GetObject("m_recentFiles.TabIndex")));
			this.m_recentFiles.Text = resources.GetString("m_recentFiles.Text");
			this.m_recentFiles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_recentFiles.TextAlign")));
			this.m_recentFiles.Visible = ((bool)(resources.GetObject("m_recentFiles.Visible")));
			// 
			// m_checkSavePwd
			// 
			this.m_checkSavePwd.AccessibleDescription = resources.GetString("m_checkSavePwd.AccessibleDescription");
			this.m_checkSavePwd.AccessibleName = resources.GetString("m_checkSavePwd.AccessibleName");
			this.m_checkSavePwd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkSavePwd.Anchor")));
			this.m_checkSavePwd.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkSavePwd.Appearance")));
			this.m_checkSavePwd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkSavePwd.BackgroundImage")));
			this.m_checkSavePwd.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkSavePwd.CheckAlign")));
			this.m_checkSavePwd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkSavePwd.Dock")));
			this.m_checkSavePwd.Enabled = ((bool)(resources.GetObject("m_checkSavePwd.Enabled")));
			this.m_checkSavePwd.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkSavePwd.FlatStyle")));
			this.m_checkSavePwd.Font = ((System.Drawing.Font)(resources.GetObject("m_checkSavePwd.Font")));
			this.m_checkSavePwd.Image = ((System.Drawing.Image)(resources.GetObject("m_checkSavePwd.Image")));
			this.m_checkSavePwd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkSavePwd.ImageAlign")));
			this.m_checkSavePwd.ImageIndex = ((int)(resources.GetObject("m_checkSavePwd.ImageIndex")));
			this.m_checkSavePwd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkSavePwd.ImeMode")));
			this.m_checkSavePwd.Location = ((System.Drawing.Point)(resources.GetObject("m_checkSavePwd.Location")));
			this.m_checkSavePwd.Name = "m_checkSavePwd";
			this.m_checkSavePwd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkSavePwd.RightToLeft")));
			this.m_checkSavePwd.Size = ((System.Drawing.Size)(resources.GetObject("m_checkSavePwd.Size")));
			this.m_checkSavePwd.TabIndex = ((int)(resources.GetObject("m_checkSavePwd.TabIndex")));
			this.m_checkSavePwd.Text = resources.GetString("m_checkSavePwd.Text");
			this.m_checkSavePwd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkSavePwd.TextAlign")));
			this.m_checkSavePwd.Visible = ((bool)(resources.GetObject("m_checkSavePwd.Visible")));
			// 
			// m_checkUseHiLight
			// 
			this.m_checkUseHiLight.AccessibleDescription = resources.GetString("m_checkUseHiLight.AccessibleDescription");
			this.m_checkUseHiLight.AccessibleName = resources.GetString("m_checkUseHiLight.AccessibleName");
			this.m_checkUseHiLight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkUseHiLight.Anchor")));
			this.m_checkUseHiLight.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkUseHiLight.Appearance")));
			this.m_checkUseHiLight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkUseHiLight.BackgroundImage")));
			this.m_checkUseHiLight.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkUseHiLight.CheckAlign")));
			this.m_checkUseHiLight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkUseHiLight.Dock")));
			this.m_checkUseHiLight.Enabled = ((bool)(resources.GetObject("m_checkUseHiLight.Enabled")));
			this.m_checkUseHiLight.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkUseHiLight.FlatStyle")));
			this.m_checkUseHiLight.Font = ((System.Drawing.Font)(resources.GetObject("m_checkUseHiLight.Font")));
			this.m_checkUseHiLight.Image = ((System.Drawing.Image)(resources.GetObject("m_checkUseHiLight.Image")));
			this.m_checkUseHiLight.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkUseHiLight.ImageAlign")));
			this.m_checkUseHiLight.ImageIndex = ((int)(resources.GetObject("m_checkUseHiLight.ImageIndex")));
			this.m_checkUseHiLight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkUseHiLight.ImeMode")));
			this.m_checkUseHiLight.Location = ((System.Drawing.Point)(resources.GetObject("m_checkUseHiLight.Location")));
			this.m_checkUseHiLight.Name = "m_checkUseHiLight";
			this.m_checkUseHiLight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkUseHiLight.RightToLeft")));
			this.m_checkUseHiLight.Size = ((System.Drawing.Size)(resources.GetObject("m_checkUseHiLight.Size")));
			this.m_checkUseHiLight.TabIndex = ((int)(resources.GetObject("m_checkUseHiLight.TabIndex")));
			this.m_checkUseHiLight.Text = resources.GetString("m_checkUseHiLight.Text");
			this.m_checkUseHiLight.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkUseHiLight.TextAlign")));
			this.m_checkUseHiLight.Visible = ((bool)(resources.GetObject("m_checkUseHiLight.Visible")));
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
			this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
			this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
			this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
			this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
			this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
			this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
			this.label4.Name = "label4";
			this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
			this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
			this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
			this.label4.Text = resources.GetString("label4.Text");
			this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
			// 
			// lblGeneralText
			// 
			this.lblGeneralText.AccessibleDescription = resources.GetString("lblGeneralText.AccessibleDescription");
			this.lblGeneralText.AccessibleName = resources.GetString("lblGeneralText.AccessibleName");
			this.lblGeneralText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblGeneralText.Anchor")));
			this.lblGeneralText.AutoSize = ((bool)(resources.GetObject("lblGeneralText.AutoSize")));
			this.lblGeneralText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblGeneralText.Dock")));
			this.lblGeneralText.Enabled = ((bool)(resources.GetObject("lblGeneralText.Enabled")));
			this.lblGeneralText.Font = ((System.Drawing.Font)(resources.GetObject("lblGeneralText.Font")));
			this.lblGeneralText.Image = ((System.Drawing.Image)(resources.GetObject("lblGeneralText.Image")));
			this.lblGeneralText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblGeneralText.ImageAlign")));
			this.lblGeneralText.ImageIndex = ((int)(resources.GetObject("lblGeneralText.ImageIndex")));
			this.lblGeneralText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblGeneralText.ImeMode")));
			this.lblGeneralText.Location = ((System.Drawing.Point)(resources.GetObject("lblGeneralText.Location")));
			this.lblGeneralText.Name = "lblGeneralText";
			this.lblGeneralText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblGeneralText.RightToLeft")));
			this.lblGeneralText.Size = ((System.Drawing.Size)(resources.GetObject("lblGeneralText.Size")));
			this.lblGeneralText.TabIndex = ((int)(resources.GetObject("lblGeneralText.TabIndex")));
			this.lblGeneralText.Text = resources.GetString("lblGeneralText.Text");
			this.lblGeneralText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblGeneralText.TextAlign")));
			this.lblGeneralText.Visible = ((bool)(resources.GetObject("lblGeneralText.Visible")));
			// 
			// m_pictureSettings
			// 
			this.m_pictureSettings.AccessibleDescription = resources.GetString("m_pictureSettings.AccessibleDescription");
			this.m_pictureSettings.AccessibleName = resources.GetString("m_pictureSettings.AccessibleName");
			this.m_pictureSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureSettings.Anchor")));
			this.m_pictureSettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pictureSettings.BackgroundImage")));
			this.m_pictureSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pictureSettings.Dock")));
			this.m_pictureSettings.Enabled = ((bool)(resources.GetObject("m_pictureSettings.Enabled")));
			this.m_pictureSettings.Font = ((System.Drawing.Font)(resources.GetObject("m_pictureSettings.Font")));
			this.m_pictureSettings.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureSettings.Image")));
			this.m_pictureSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pictureSettings.ImeMode")));
			this.m_pictureSettings.Location = ((System.Drawing.Point)(resources.GetObject("m_pictureSettings.Location")));
			this.m_pictureSettings.Name = "m_pictureSettings";
			this.m_pictureSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pictureSettings.RightToLeft")));
			this.m_pictureSettings.Size = ((System.Drawing.Size)(resources.GetObject("m_pictureSettings.Size")));
			this.m_pictureSettings.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_pictureSettings.SizeMode")));
			this.m_pictureSettings.TabIndex = ((int)(resources.GetObject("m_pictureSettings.TabIndex")));
			this.m_pictureSettings.TabStop = false;
			this.m_pictureSettings.Text = resources.GetString("m_pictureSettings.Text");
			this.m_pictureSettings.Visible = ((bool)(resources.GetObject("m_pictureSettings.Visible")));
			// 
			// m_tabRegistration
			// 
			this.m_tabRegistration.AccessibleDescription = resources.GetString("m_tabRegistration.AccessibleDescription");
			this.m_tabRegistration.AccessibleName = resources.GetString("m_tabRegistration.AccessibleName");
			this.m_tabRegistration.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_tabRegistration.Anchor")));
			this.m_tabRegistration.AutoScroll = ((bool)(resources.GetObject("m_tabRegistration.AutoScroll")));
			this.m_tabRegistration.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_tabRegistration.AutoScrollMargin")));
			this.m_tabRegistration.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_tabRegistration.AutoScrollMinSize")));
			this.m_tabRegistration.BackColor = System.Drawing.SystemColors.ControlLight;
			this.m_tabRegistration.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_tabRegistration.BackgroundImage")));
			this.m_tabRegistration.Controls.Add(this.m_radioExisting);
			this.m_tabRegistration.Controls.Add(this.m_radioAll);
			this.m_tabRegistration.Controls.Add(this.m_checkCategories);
			this.m_tabRegistration.Controls.Add(this.lblRegText);
			this.m_tabRegistration.Controls.Add(this.label1);
			this.m_tabRegistration.Controls.Add(this.m_pictureBoxReg);
			this.m_tabRegistration.Controls.Add(this.m_checkMessages);
			this.m_tabRegistration.Controls.Add(this.m_checkDatabases);
			this.m_tabRegistration.Controls.Add(this.m_checkSqlServerAgent);
			this.m_tabRegistration.Controls.Add(this.m_checkLinked);
			this.m_tabRegistration.Controls.Add(this.m_checkAlerts);
			this.m_tabRegistration.Controls.Add(this.m_checkJobs);
			this.m_tabRegistration.Controls.Add(this.m_checkOperators);
			this.m_tabRegistration.Controls.Add(this.m_checkRoles);
			this.m_tabRegistration.Controls.Add(this.m_checkLogins);
			this.m_tabRegistration.Controls.Add(this.m_checkLocalPackages);
			this.m_tabRegistration.Controls.Add(this.m_checkMetadata);
			this.m_tabRegistration.Controls.Add(this.m_checkConfiguration);
			this.m_tabRegistration.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_tabRegistration.Dock")));
			this.m_tabRegistration.Enabled = ((bool)(resources.GetObject("m_tabRegistration.Enabled")));
			this.m_tabRegistration.Font = ((System.Drawing.Font)(resources.GetObject("m_tabRegistration.Font")));
			this.m_tabRegistration.ImageIndex = ((int)(resources.GetObject("m_tabRegistration.ImageIndex")));
			this.m_tabRegistration.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_tabRegistration.ImeMode")));
			this.m_tabRegistration.Location = ((System.Drawing.Point)(resources.GetObject("m_tabRegistration.Location")));
			this.m_tabRegistration.Name = "m_tabRegistration";
			this.m_tabRegistration.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_tabRegistration.RightToLeft")));
			this.m_tabRegistration.Size = ((System.Drawing.Size)(resources.GetObject("m_tabRegistration.Size")));
			this.m_tabRegistration.TabIndex = ((int)(resources.GetObject("m_tabRegistration.TabIndex")));
			this.m_tabRegistration.Text = resources.GetString("m_tabRegistration.Text");
			this.m_tabRegistration.ToolTipText = resources.GetString("m_tabRegistration.ToolTipText");
			this.m_tabRegistration.Visible = ((bool)(resources.GetObject("m_tabRegistration.Visible")));
			// 
			// m_radioExisting
			// 
			this.m_radioExisting.AccessibleDescription = resources.GetString("m_radioExisting.AccessibleDescription");
			this.m_radioExisting.AccessibleName = resources.GetString("m_radioExisting.AccessibleName");
			this.m_radioExisting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_radioExisting.Anchor")));
			this.m_radioExisting.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_radioExisting.Appearance")));
			this.m_radioExisting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_radioExisting.BackgroundImage")));
			this.m_radioExisting.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioExisting.CheckAlign")));
			this.m_radioExisting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_radioExisting.Dock")));
			this.m_radioExisting.Enabled = ((bool)(resources.GetObject("m_radioExisting.Enabled")));
			this.m_radioExisting.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_radioExisting.FlatStyle")));
			this.m_radioExisting.Font = ((System.Drawing.Font)(resources.GetObject("m_radioExisting.Font")));
			this.m_radioExisting.Image = ((System.Drawing.Image)(resources.GetObject("m_radioExisting.Image")));
			this.m_radioExisting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioExisting.ImageAlign")));
			this.m_radioExisting.ImageIndex = ((int)(resources.GetObject("m_radioExisting.ImageIndex")));
			this.m_radioExisting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_radioExisting.ImeMode")));
			this.m_radioExisting.Location = ((System.Drawing.Point)(resources.GetObject("m_radioExisting.Location")));
			this.m_radioExisting.Name = "m_radioExisting";
			this.m_radioExisting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_radioExisting.RightToLeft")));
			this.m_radioExisting.Size = ((System.Drawing.Size)(resources.GetObject("m_radioExisting.Size")));
			this.m_radioExisting.TabIndex = ((int)(resources.GetObject("m_radioExisting.TabIndex")));
			this.m_radioExisting.Text = resources.GetString("m_radioExisting.Text");
			this.m_radioExisting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioExisting.TextAlign")));
			this.m_radioExisting.Visible = ((bool)(resources.GetObject("m_radioExisting.Visible")));
			// 
			// m_radioAll
			// 
			this.m_radioAll.AccessibleDescription = resources.GetString("m_radioAll.AccessibleDescription");
			this.m_radioAll.AccessibleName = resources.GetString("m_radioAll.AccessibleName");
			this.m_radioAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_radioAll.Anchor")));
			this.m_radioAll.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_radioAll.Appearance")));
			this.m_radioAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_radioAll.BackgroundImage")));
			this.m_radioAll.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioAll.CheckAlign")));
			this.m_radioAll.Checked = true;
			this.m_radioAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_radioAll.Dock")));
			this.m_radioAll.Enabled = ((bool)(resources.GetObject("m_radioAll.Enabled")));
			this.m_radioAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_radioAll.FlatStyle")));
			this.m_radioAll.Font = ((System.Drawing.Font)(resources.GetObject("m_radioAll.Font")));
			this.m_radioAll.Image = ((System.Drawing.Image)(resources.GetObject("m_radioAll.Image")));
			this.m_radioAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioAll.ImageAlign")));
			this.m_radioAll.ImageIndex = ((int)(resources.GetObject("m_radioAll.ImageIndex")));
			this.m_radioAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_radioAll.ImeMode")));
			this.m_radioAll.Location = ((System.Drawing.Point)(resources.GetObject("m_radioAll.Location")));
			this.m_radioAll.Name = "m_radioAll";
			this.m_radioAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_radioAll.RightToLeft")));
			this.m_radioAll.Size = ((System.Drawing.Size)(resources.GetObject("m_radioAll.Size")));
			this.m_radioAll.TabIndex = ((int)(resources.GetObject("m_radioAll.TabIndex")));
			this.m_radioAll.TabStop = true;
			this.m_radioAll.Text = resources.GetString("m_radioAll.Text");
			this.m_radioAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioAll.TextAlign")));
			this.m_radioAll.Visible = ((bool)(resources.GetObject("m_radioAll.Visible")));
			// 
			// m_checkCategories
			// 
			this.m_checkCategories.AccessibleDescription = resources.GetString("m_checkCategories.AccessibleDescription");
			this.m_checkCategories.AccessibleName = resources.GetString("m_checkCategories.AccessibleName");
			this.m_checkCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkCategories.Anchor")));
			this.m_checkCategories.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkCategories.Appearance")));
			this.m_checkCategories.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkCategories.BackgroundImage")));
			this.m_checkCategories.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkCategories.CheckAlign")));
			this.m_checkCategories.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkCategories.Dock")));
			this.m_checkCategories.Enabled = ((bool)(resources.GetObject("m_checkCategories.Enabled")));
			this.m_checkCategories.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkCategories.FlatStyle")));
			this.m_checkCategories.Font = ((System.Drawing.Font)(resources.GetObject("m_checkCategories.Font")));
			this.m_checkCategories.Image = ((System.Drawing.Image)(resources.GetObject("m_checkCategories.Image")));
			this.m_checkCategories.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkCategories.ImageAlign")));
			this.m_checkCategories.ImageIndex = ((int)(resources.GetObject("m_checkCategories.ImageIndex")));
			this.m_checkCategories.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkCategories.ImeMode")));
			this.m_checkCategories.Location = ((System.Drawing.Point)(resources.GetObject("m_checkCategories.Location")));
			this.m_checkCategories.Name = "m_checkCategories";
			this.m_checkCategories.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkCategories.RightToLeft")));
			this.m_checkCategories.Size = ((System.Drawing.Size)(resources.GetObject("m_checkCategories.Size")));
			this.m_checkCategories.TabIndex = ((int)(resources.GetObject("m_checkCategories.TabIndex")));
			this.m_checkCategories.Text = resources.GetString("m_checkCategories.Text");
			this.m_checkCategories.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkCategories.TextAlign")));
			this.m_checkCategories.Visible = ((bool)(resources.GetObject("m_checkCategories.Visible")));
			// 
			// lblRegText
			// 
			this.lblRegText.AccessibleDescription = resources.GetString("lblRegText.AccessibleDescription");
			this.lblRegText.AccessibleName = resources.GetString("lblRegText.AccessibleName");
			this.lblRegText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRegText.Anchor")));
			this.lblRegText.AutoSize = ((bool)(resources.GetObject("lblRegText.AutoSize")));
			this.lblRegText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRegText.Dock")));
			this.lblRegText.Enabled = ((bool)(resources.GetObject("lblRegText.Enabled")));
			this.lblRegText.Font = ((System.Drawing.Font)(resources.GetObject("lblRegText.Font")));
			this.lblRegText.Image = ((System.Drawing.Image)(resources.GetObject("lblRegText.Image")));
			this.lblRegText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRegText.ImageAlign")));
			this.lblRegText.ImageIndex = ((int)(resources.GetObject("lblRegText.ImageIndex")));
			this.lblRegText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRegText.ImeMode")));
			this.lblRegText.Location = ((System.Drawing.Point)(resources.GetObject("lblRegText.Location")));
			this.lblRegText.Name = "lblRegText";
			this.lblRegText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRegText.RightToLeft")));
			this.lblRegText.Size = ((System.Drawing.Size)(resources.GetObject("lblRegText.Size")));
			this.lblRegText.TabIndex = ((int)(resources.GetObject("lblRegText.TabIndex")));
			this.lblRegText.Text = resources.GetString("lblRegText.Text");
			this.lblRegText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRegText.TextAlign")));
			this.lblRegText.Visible = ((bool)(resources.GetObject("lblRegText.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// m_pictureBoxReg
			// 
			this.m_pictureBoxReg.AccessibleDescription = resources.GetString("m_pictureBoxReg.AccessibleDescription");
			this.m_pictureBoxReg.AccessibleName = resources.GetString("m_pictureBoxReg.AccessibleName");
			this.m_pictureBoxReg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureBoxReg.Anchor")));
			this.m_pictureBoxReg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxReg.BackgroundImage")));
			this.m_pictureBoxReg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pictureBoxReg.Dock")));
			this.m_pictureBoxReg.Enabled = ((bool)(resources.GetObject("m_pictureBoxReg.Enabled")));
			this.m_pictureBoxReg.Font = ((System.Drawing.Font)(resources.GetObject("m_pictureBoxReg.Font")));
			this.m_pictureBoxReg.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxReg.Image")));
			this.m_pictureBoxReg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pictureBoxReg.ImeMode")));
			this.m_pictureBoxReg.Location = ((System.Drawing.Point)(resources.GetObject("m_pictureBoxReg.Location")));
			this.m_pictureBoxReg.Name = "m_pictureBoxReg";
			this.m_pictureBoxReg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pictureBoxReg.RightToLeft")));
			this.m_pictureBoxReg.Size = ((System.Drawing.Size)(resources.GetObject("m_pictureBoxReg.Size")));
			this.m_pictureBoxReg.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_pictureBoxReg.SizeMode")));
			this.m_pictureBoxReg.TabIndex = ((int)(resources.GetObject("m_pictureBoxReg.TabIndex")));
			this.m_pictureBoxReg.TabStop = false;
			this.m_pictureBoxReg.Text = resources.GetString("m_pictureBoxReg.Text");
			this.m_pictureBoxReg.Visible = ((bool)(resources.GetObject("m_pictureBoxReg.Visible")));
			// 
			// m_checkMessages
			// 
			this.m_checkMessages.AccessibleDescription = resources.GetString("m_checkMessages.AccessibleDescription");
			this.m_checkMessages.AccessibleName = resources.GetString("m_checkMessages.AccessibleName");
			this.m_checkMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkMessages.Anchor")));
			this.m_checkMessages.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkMessages.Appearance")));
			this.m_checkMessages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkMessages.BackgroundImage")));
			this.m_checkMessages.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkMessages.CheckAlign")));
			this.m_checkMessages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkMessages.Dock")));
			this.m_checkMessages.Enabled = ((bool)(resources.GetObject("m_checkMessages.Enabled")));
			this.m_checkMessages.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkMessages.FlatStyle")));
			this.m_checkMessages.Font = ((System.Drawing.Font)(resources.GetObject("m_checkMessages.Font")));
			this.m_checkMessages.Image = ((System.Drawing.Image)(resources.GetObject("m_checkMessages.Image")));
			this.m_checkMessages.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkMessages.ImageAlign")));
			this.m_checkMessages.ImageIndex = ((int)(resources.GetObject("m_checkMessages.ImageIndex")));
			this.m_checkMessages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkMessages.ImeMode")));
			this.m_checkMessages.Location = ((System.Drawing.Point)(resources.GetObject("m_checkMessages.Location")));
			this.m_checkMessages.Name = "m_checkMessages";
			this.m_checkMessages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkMessages.RightToLeft")));
			this.m_checkMessages.Size = ((System.Drawing.Size)(resources.GetObject("m_checkMessages.Size")));
			this.m_checkMessages.TabIndex = ((int)(resources.GetObject("m_checkMessages.TabIndex")));
			this.m_checkMessages.Text = resources.GetString("m_checkMessages.Text");
			this.m_checkMessages.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkMessages.TextAlign")));
			this.m_checkMessages.Visible = ((bool)(resources.GetObject("m_checkMessages.Visible")));
			// 
			// m_checkDatabases
			// 
			this.m_checkDatabases.AccessibleDescription = resources.GetString("m_checkDatabases.AccessibleDescription");
			this.m_checkDatabases.AccessibleName = resources.GetString("m_checkDatabases.AccessibleName");
			this.m_checkDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkDatabases.Anchor")));
			this.m_checkDatabases.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkDatabases.Appearance")));
			this.m_checkDatabases.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkDatabases.BackgroundImage")));
			this.m_checkDatabases.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkDatabases.CheckAlign")));
			this.m_checkDatabases.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkDatabases.Dock")));
			this.m_checkDatabases.Enabled = ((bool)(resources.GetObject("m_checkDatabases.Enabled")));
			this.m_checkDatabases.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkDatabases.FlatStyle")));
			this.m_checkDatabases.Font = ((System.Drawing.Font)(resources.GetObject("m_checkDatabases.Font")));
			this.m_checkDatabases.Image = ((System.Drawing.Image)(resources.GetObject("m_checkDatabases.Image")));
			this.m_checkDatabases.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkDatabases.ImageAlign")));
			this.m_checkDatabases.ImageIndex = ((int)(resources.GetObject("m_checkDatabases.ImageIndex")));
			this.m_checkDatabases.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkDatabases.ImeMode")));
			this.m_checkDatabases.Location = ((System.Drawing.Point)(resources.GetObject("m_checkDatabases.Location")));
			this.m_checkDatabases.Name = "m_checkDatabases";
			this.m_checkDatabases.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkDatabases.RightToLeft")));
			this.m_checkDatabases.Size = ((System.Drawing.Size)(resources.GetObject("m_checkDatabases.Size")));
			this.m_checkDatabases.TabIndex = ((int)(resources.GetObject("m_checkDatabases.TabIndex")));
			this.m_checkDatabases.Text = resources.GetString("m_checkDatabases.Text");
			this.m_checkDatabases.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkDatabases.TextAlign")));
			this.m_checkDatabases.Visible = ((bool)(resources.GetObject("m_checkDatabases.Visible")));
			this.m_checkDatabases.Click += new System.EventHandler(this.m_checkDatabases_Click);
			// 
			// m_checkSqlServerAgent
			// 
			this.m_checkSqlServerAgent.AccessibleDescription = resources.GetString("m_checkSqlServerAgent.AccessibleDescription");
			this.m_checkSqlServerAgent.AccessibleName = resources.GetString("m_checkSqlServerAgent.AccessibleName");
			this.m_checkSqlServerAgent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkSqlServerAgent.Anchor")));
			this.m_checkSqlServerAgent.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkSqlServerAgent.Appearance")));
			this.m_checkSqlServerAgent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkSqlServerAgent.BackgroundImage")));
			this.m_checkSqlServerAgent.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkSqlServerAgent.CheckAlign")));
			this.m_checkSqlServerAgent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkSqlServerAgent.Dock")));
			this.m_checkSqlServerAgent.Enabled = ((bool)(resources.GetObject("m_checkSqlServerAgent.Enabled")));
			this.m_checkSqlServerAgent.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkSqlServerAgent.FlatStyle")));
			this.m_checkSqlServerAgent.Font = ((System.Drawing.Font)(resources.GetObject("m_checkSqlServerAgent.Font")));
			this.m_checkSqlServerAgent.Image = ((System.Drawing.Image)(resources.GetObject("m_checkSqlServerAgent.Image")));
			this.m_checkSqlServerAgent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkSqlServerAgent.ImageAlign")));
			this.m_checkSqlServerAgent.ImageIndex = ((int)(resources.GetObject("m_checkSqlServerAgent.ImageIndex")));
			this.m_checkSqlServerAgent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkSqlServerAgent.ImeMode")));
			this.m_checkSqlServerAgent.Location = ((System.Drawing.Point)(resources.GetObject("m_checkSqlServerAgent.Location")));
			this.m_checkSqlServerAgent.Name = "m_checkSqlServerAgent";
			this.m_checkSqlServerAgent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkSqlServerAgent.RightToLeft")));
			this.m_checkSqlServerAgent.Size = ((System.Drawing.Size)(resources.GetObject("m_checkSqlServerAgent.Size")));
			this.m_checkSqlServerAgent.TabIndex = ((int)(resources.GetObject("m_checkSqlServerAgent.TabIndex")));
			this.m_checkSqlServerAgent.Text = resources.GetString("m_checkSqlServerAgent.Text");
			this.m_checkSqlServerAgent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkSqlServerAgent.TextAlign")));
			this.m_checkSqlServerAgent.Visible = ((bool)(resources.GetObject("m_checkSqlServerAgent.Visible")));
			// 
			// m_checkLinked
			// 
			this.m_checkLinked.AccessibleDescription = resources.GetString("m_checkLinked.AccessibleDescription");
			this.m_checkLinked.AccessibleName = resources.GetString("m_checkLinked.AccessibleName");
			this.m_checkLinked.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkLinked.Anchor")));
			this.m_checkLinked.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkLinked.Appearance")));
			this.m_checkLinked.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkLinked.BackgroundImage")));
			this.m_checkLinked.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLinked.CheckAlign")));
			this.m_checkLinked.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkLinked.Dock")));
			this.m_checkLinked.Enabled = ((bool)(resources.GetObject("m_checkLinked.Enabled")));
			this.m_checkLinked.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkLinked.FlatStyle")));
			this.m_checkLinked.Font = ((System.Drawing.Font)(resources.GetObject("m_checkLinked.Font")));
			this.m_checkLinked.Image = ((System.Drawing.Image)(resources.GetObject("m_checkLinked.Image")));
			this.m_checkLinked.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLinked.ImageAlign")));
			this.m_checkLinked.ImageIndex = ((int)(resources.GetObject("m_checkLinked.ImageIndex")));
			this.m_checkLinked.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkLinked.ImeMode")));
			this.m_checkLinked.Location = ((System.Drawing.Point)(resources.GetObject("m_checkLinked.Location")));
			this.m_checkLinked.Name = "m_checkLinked";
			this.m_checkLinked.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkLinked.RightToLeft")));
			this.m_checkLinked.Size = ((System.Drawing.Size)(resources.GetObject("m_checkLinked.Size")));
			this.m_checkLinked.TabIndex = ((int)(resources.GetObject("m_checkLinked.TabIndex")));
			this.m_checkLinked.Text = resources.GetString("m_checkLinked.Text");
			this.m_checkLinked.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLinked.TextAlign")));
			this.m_checkLinked.Visible = ((bool)(resources.GetObject("m_checkLinked.Visible")));
			// 
			// m_checkAlerts
			// 
			this.m_checkAlerts.AccessibleDescription = resources.GetString("m_checkAlerts.AccessibleDescription");
			this.m_checkAlerts.AccessibleName = resources.GetString("m_checkAlerts.AccessibleName");
			this.m_checkAlerts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkAlerts.Anchor")));
			this.m_checkAlerts.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkAlerts.Appearance")));
			this.m_checkAlerts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkAlerts.BackgroundImage")));
			this.m_checkAlerts.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkAlerts.CheckAlign")));
			this.m_checkAlerts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkAlerts.Dock")));
			this.m_checkAlerts.Enabled = ((bool)(resources.GetObject("m_checkAlerts.Enabled")));
			this.m_checkAlerts.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkAlerts.FlatStyle")));
			this.m_checkAlerts.Font = ((System.Drawing.Font)(resources.GetObject("m_checkAlerts.Font")));
			this.m_checkAlerts.Image = ((System.Drawing.Image)(resources.GetObject("m_checkAlerts.Image")));
			this.m_checkAlerts.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkAlerts.ImageAlign")));
			this.m_checkAlerts.ImageIndex = ((int)(resources.GetObject("m_checkAlerts.ImageIndex")));
			this.m_checkAlerts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkAlerts.ImeMode")));
			this.m_checkAlerts.Location = ((System.Drawing.Point)(resources.GetObject("m_checkAlerts.Location")));
			this.m_checkAlerts.Name = "m_checkAlerts";
			this.m_checkAlerts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkAlerts.RightToLeft")));
			this.m_checkAlerts.Size = ((System.Drawing.Size)(resources.GetObject("m_checkAlerts.Size")));
			this.m_checkAlerts.TabIndex = ((int)(resources.GetObject("m_checkAlerts.TabIndex")));
			this.m_checkAlerts.Text = resources.GetString("m_checkAlerts.Text");
			this.m_checkAlerts.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkAlerts.TextAlign")));
			this.m_checkAlerts.Visible = ((bool)(resources.GetObject("m_checkAlerts.Visible")));
			// 
			// m_checkJobs
			// 
			this.m_checkJobs.AccessibleDescription = resources.GetString("m_checkJobs.AccessibleDescription");
			this.m_checkJobs.AccessibleName = resources.GetString("m_checkJobs.AccessibleName");
			this.m_checkJobs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkJobs.Anchor")));
			this.m_checkJobs.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkJobs.Appearance")));
			this.m_checkJobs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkJobs.BackgroundImage")));
			this.m_checkJobs.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkJobs.CheckAlign")));
			this.m_checkJobs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkJobs.Dock")));
			this.m_checkJobs.Enabled = ((bool)(resources.GetObject("m_checkJobs.Enabled")));
			this.m_checkJobs.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkJobs.FlatStyle")));
			this.m_checkJobs.Font = ((System.Drawing.Font)(resources.GetObject("m_checkJobs.Font")));
			this.m_checkJobs.Image = ((System.Drawing.Image)(resources.GetObject("m_checkJobs.Image")));
			this.m_checkJobs.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkJobs.ImageAlign")));
			this.m_checkJobs.ImageIndex = ((int)(resources.GetObject("m_checkJobs.ImageIndex")));
			this.m_checkJobs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkJobs.ImeMode")));
			this.m_checkJobs.Location = ((System.Drawing.Point)(resources.GetObject("m_checkJobs.Location")));
			this.m_checkJobs.Name = "m_checkJobs";
			this.m_checkJobs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkJobs.RightToLeft")));
			this.m_checkJobs.Size = ((System.Drawing.Size)(resources.GetObject("m_checkJobs.Size")));
			this.m_checkJobs.TabIndex = ((int)(resources.GetObject("m_checkJobs.TabIndex")));
			this.m_checkJobs.Text = resources.GetString("m_checkJobs.Text");
			this.m_checkJobs.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkJobs.TextAlign")));
			this.m_checkJobs.Visible = ((bool)(resources.GetObject("m_checkJobs.Visible")));
			// 
			// m_checkOperators
			// 
			this.m_checkOperators.AccessibleDescription = resources.GetString("m_checkOperators.AccessibleDescription");
			this.m_checkOperators.AccessibleName = resources.GetString("m_checkOperators.AccessibleName");
			this.m_checkOperators.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkOperators.Anchor")));
			this.m_checkOperators.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkOperators.Appearance")));
			this.m_checkOperators.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkOperators.BackgroundImage")));
			this.m_checkOperators.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkOperators.CheckAlign")));
			this.m_checkOperators.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkOperators.Dock")));
			this.m_checkOperators.Enabled = ((bool)(resources.GetObject("m_checkOperators.Enabled")));
			this.m_checkOperators.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkOperators.FlatStyle")));
			this.m_checkOperators.Font = ((System.Drawing.Font)(resources.GetObject("m_checkOperators.Font")));
			this.m_checkOperators.Image = ((System.Drawing.Image)(resources.GetObject("m_checkOperators.Image")));
			this.m_checkOperators.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkOperators.ImageAlign")));
			this.m_checkOperators.ImageIndex = ((int)(resources.GetObject("m_checkOperators.ImageIndex")));
			this.m_checkOperators.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkOperators.ImeMode")));
			this.m_checkOperators.Location = ((System.Drawing.Point)(resources.GetObject("m_checkOperators.Location")));
			this.m_checkOperators.Name = "m_checkOperators";
			this.m_checkOperators.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkOperators.RightToLeft")));
			this.m_checkOperators.Size = ((System.Drawing.Size)(resources.GetObject("m_checkOperators.Size")));
			this.m_checkOperators.TabIndex = ((int)(resources.GetObject("m_checkOperators.TabIndex")));
			this.m_checkOperators.Text = resources.GetString("m_checkOperators.Text");
			this.m_checkOperators.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkOperators.TextAlign")));
			this.m_checkOperators.Visible = ((bool)(resources.GetObject("m_checkOperators.Visible")));
			// 
			// m_checkRoles
			// 
			this.m_checkRoles.AccessibleDescription = resources.GetString("m_checkRoles.AccessibleDescription");
			this.m_checkRoles.AccessibleName = resources.GetString("m_checkRoles.AccessibleName");
			this.m_checkRoles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkRoles.Anchor")));
			this.m_checkRoles.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkRoles.Appearance")));
			this.m_checkRoles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkRoles.BackgroundImage")));
			this.m_checkRoles.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkRoles.CheckAlign")));
			this.m_checkRoles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkRoles.Dock")));
			this.m_checkRoles.Enabled = ((bool)(resources.GetObject("m_checkRoles.Enabled")));
			this.m_checkRoles.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkRoles.FlatStyle")));
			this.m_checkRoles.Font = ((System.Drawing.Font)(resources.GetObject("m_checkRoles.Font")));
			this.m_checkRoles.Image = ((System.Drawing.Image)(resources.GetObject("m_checkRoles.Image")));
			this.m_checkRoles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkRoles.ImageAlign")));
			this.m_checkRoles.ImageIndex = ((int)(resources.GetObject("m_checkRoles.ImageIndex")));
			this.m_checkRoles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkRoles.ImeMode")));
			this.m_checkRoles.Location = ((System.Drawing.Point)(resources.GetObject("m_checkRoles.Location")));
			this.m_checkRoles.Name = "m_checkRoles";
			this.m_checkRoles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkRoles.RightToLeft")));
			this.m_checkRoles.Size = ((System.Drawing.Size)(resources.GetObject("m_checkRoles.Size")));
			this.m_checkRoles.TabIndex = ((int)(resources.GetObject("m_checkRoles.TabIndex")));
			this.m_checkRoles.Text = resources.GetString("m_checkRoles.Text");
			this.m_checkRoles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkRoles.TextAlign")));
			this.m_checkRoles.Visible = ((bool)(resources.GetObject("m_checkRoles.Visible")));
			// 
			// m_checkLogins
			// 
			this.m_checkLogins.AccessibleDescription = resources.GetString("m_checkLogins.AccessibleDescription");
			this.m_checkLogins.AccessibleName = resources.GetString("m_checkLogins.AccessibleName");
			this.m_checkLogins.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkLogins.Anchor")));
			this.m_checkLogins.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkLogins.Appearance")));
			this.m_checkLogins.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkLogins.BackgroundImage")));
			this.m_checkLogins.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLogins.CheckAlign")));
			this.m_checkLogins.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkLogins.Dock")));
			this.m_checkLogins.Enabled = ((bool)(resources.GetObject("m_checkLogins.Enabled")));
			this.m_checkLogins.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkLogins.FlatStyle")));
			this.m_checkLogins.Font = ((System.Drawing.Font)(resources.GetObject("m_checkLogins.Font")));
			this.m_checkLogins.Image = ((System.Drawing.Image)(resources.GetObject("m_checkLogins.Image")));
			this.m_checkLogins.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLogins.ImageAlign")));
			this.m_checkLogins.ImageIndex = ((int)(resources.GetObject("m_checkLogins.ImageIndex")));
			this.m_checkLogins.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkLogins.ImeMode")));
			this.m_checkLogins.Location = ((System.Drawing.Point)(resources.GetObject("m_checkLogins.Location")));
			this.m_checkLogins.Name = "m_checkLogins";
			this.m_checkLogins.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkLogins.RightToLeft")));
			this.m_checkLogins.Size = ((System.Drawing.Size)(resources.GetObject("m_checkLogins.Size")));
			this.m_checkLogins.TabIndex = ((int)(resources.GetObject("m_checkLogins.TabIndex")));
			this.m_checkLogins.Text = resources.GetString("m_checkLogins.Text");
			this.m_checkLogins.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLogins.TextAlign")));
			this.m_checkLogins.Visible = ((bool)(resources.GetObject("m_checkLogins.Visible")));
			// 
			// m_checkLocalPackages
			// 
			this.m_checkLocalPackages.AccessibleDescription = resources.GetString("m_checkLocalPackages.AccessibleDescription");
			this.m_checkLocalPackages.AccessibleName = resources.GetString("m_checkLocalPackages.AccessibleName");
			this.m_checkLocalPackages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkLocalPackages.Anchor")));
			this.m_checkLocalPackages.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkLocalPackages.Appearance")));
			this.m_checkLocalPackages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkLocalPackages.BackgroundImage")));
			this.m_checkLocalPackages.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLocalPackages.CheckAlign")));
			this.m_checkLocalPackages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkLocalPackages.Dock")));
			this.m_checkLocalPackages.Enabled = ((bool)(resources.GetObject("m_checkLocalPackages.Enabled")));
			this.m_checkLocalPackages.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkLocalPackages.FlatStyle")));
			this.m_checkLocalPackages.Font = ((System.Drawing.Font)(resources.GetObject("m_checkLocalPackages.Font")));
			this.m_checkLocalPackages.Image = ((System.Drawing.Image)(resources.GetObject("m_checkLocalPackages.Image")));
			this.m_checkLocalPackages.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLocalPackages.ImageAlign")));
			this.m_checkLocalPackages.ImageIndex = ((int)(resources.GetObject("m_checkLocalPackages.ImageIndex")));
			this.m_checkLocalPackages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkLocalPackages.ImeMode")));
			this.m_checkLocalPackages.Location = ((System.Drawing.Point)(resources.GetObject("m_checkLocalPackages.Location")));
			this.m_checkLocalPackages.Name = "m_checkLocalPackages";
			this.m_checkLocalPackages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkLocalPackages.RightToLeft")));
			this.m_checkLocalPackages.Size = ((System.Drawing.Size)(resources.GetObject("m_checkLocalPackages.Size")));
			this.m_checkLocalPackages.TabIndex = ((int)(resources.GetObject("m_checkLocalPackages.TabIndex")));
			this.m_checkLocalPackages.Text = resources.GetString("m_checkLocalPackages.Text");
			this.m_checkLocalPackages.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkLocalPackages.TextAlign")));
			this.m_checkLocalPackages.Visible = ((bool)(resources.GetObject("m_checkLocalPackages.Visible")));
			// 
			// m_checkMetadata
			// 
			this.m_checkMetadata.AccessibleDescription = resources.GetString("m_checkMetadata.AccessibleDescription");
			this.m_checkMetadata.AccessibleName = resources.GetString("m_checkMetadata.AccessibleName");
			this.m_checkMetadata.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkMetadata.Anchor")));
			this.m_checkMetadata.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkMetadata.Appearance")));
			this.m_checkMetadata.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkMetadata.BackgroundImage")));
			this.m_checkMetadata.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkMetadata.CheckAlign")));
			this.m_checkMetadata.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkMetadata.Dock")));
			this.m_checkMetadata.Enabled = ((bool)(resources.GetObject("m_checkMetadata.Enabled")));
			this.m_checkMetadata.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkMetadata.FlatStyle")));
			this.m_checkMetadata.Font = ((System.Drawing.Font)(resources.GetObject("m_checkMetadata.Font")));
			this.m_checkMetadata.Image = ((System.Drawing.Image)(resources.GetObject("m_checkMetadata.Image")));
			this.m_checkMetadata.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkMetadata.ImageAlign")));
			this.m_checkMetadata.ImageIndex = ((int)(resources.GetObject("m_checkMetadata.ImageIndex")));
			this.m_checkMetadata.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkMetadata.ImeMode")));
			this.m_checkMetadata.Location = ((System.Drawing.Point)(resources.GetObject("m_checkMetadata.Location")));
			this.m_checkMetadata.Name = "m_checkMetadata";
			this.m_checkMetadata.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkMetadata.RightToLeft")));
			this.m_checkMetadata.Size = ((System.Drawing.Size)(resources.GetObject("m_checkMetadata.Size")));
			this.m_checkMetadata.TabIndex = ((int)(resources.GetObject("m_checkMetadata.TabIndex")));
			this.m_checkMetadata.Text = resources.GetString("m_checkMetadata.Text");
			this.m_checkMetadata.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkMetadata.TextAlign")));
			this.m_checkMetadata.Visible = ((bool)(resources.GetObject("m_checkMetadata.Visible")));
			// 
			// m_checkConfiguration
			// 
			this.m_checkConfiguration.AccessibleDescription = resources.GetString("m_checkConfiguration.AccessibleDescription");
			this.m_checkConfiguration.AccessibleName = resources.GetString("m_checkConfiguration.AccessibleName");
			this.m_checkConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkConfiguration.Anchor")));
			this.m_checkConfiguration.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkConfiguration.Appearance")));
			this.m_checkConfiguration.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkConfiguration.BackgroundImage")));
			this.m_checkConfiguration.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkConfiguration.CheckAlign")));
			this.m_checkConfiguration.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkConfiguration.Dock")));
			this.m_checkConfiguration.Enabled = ((bool)(resources.GetObject("m_checkConfiguration.Enabled")));
			this.m_checkConfiguration.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkConfiguration.FlatStyle")));
			this.m_checkConfiguration.Font = ((System.Drawing.Font)(resources.GetObject("m_checkConfiguration.Font")));
			this.m_checkConfiguration.Image = ((System.Drawing.Image)(resources.GetObject("m_checkConfiguration.Image")));
			this.m_checkConfiguration.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkConfiguration.ImageAlign")));
			this.m_checkConfiguration.ImageIndex = ((int)(resources.GetObject("m_checkConfiguration.ImageIndex")));
			this.m_checkConfiguration.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkConfiguration.ImeMode")));
			this.m_checkConfiguration.Location = ((System.Drawing.Point)(resources.GetObject("m_checkConfiguration.Location")));
			this.m_checkConfiguration.Name = "m_checkConfiguration";
			this.m_checkConfiguration.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkConfiguration.RightToLeft")));
			this.m_checkConfiguration.Size = ((System.Drawing.Size)(resources.GetObject("m_checkConfiguration.Size")));
			this.m_checkConfiguration.TabIndex = ((int)(resources.GetObject("m_checkConfiguration.TabIndex")));
			this.m_checkConfiguration.Text = resources.GetString("m_checkConfiguration.Text");
			this.m_checkConfiguration.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkConfiguration.TextAlign")));
			this.m_checkConfiguration.Visible = ((bool)(resources.GetObject("m_checkConfiguration.Visible")));
			// 
			// m_tabCompare
			// 
			this.m_tabCompare.AccessibleDescription = resources.GetString("m_tabCompare.AccessibleDescription");
			this.m_tabCompare.AccessibleName = resources.GetString("m_tabCompare.AccessibleName");
			this.m_tabCompare.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_tabCompare.Anchor")));
			this.m_tabCompare.AutoScroll = ((bool)(resources.GetObject("m_tabCompare.AutoScroll")));
			this.m_tabCompare.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_tabCompare.AutoScrollMargin")));
			this.m_tabCompare.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_tabCompare.AutoScrollMinSize")));
			this.m_tabCompare.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_tabCompare.BackgroundImage")));
			this.m_tabCompare.Controls.Add(this.lblCompareText);
			this.m_tabCompare.Controls.Add(this.lbl2);
			this.m_tabCompare.Controls.Add(this.m_pictureBoxCompare);
			this.m_tabCompare.Controls.Add(this.m_checkIgnoreVersion);
			this.m_tabCompare.Controls.Add(this.m_checkIgnoreActivity);
			this.m_tabCompare.Controls.Add(this.m_checkIgnoreCreator);
			this.m_tabCompare.Controls.Add(this.m_checkIgnoreDate);
			this.m_tabCompare.Controls.Add(this.m_checkIgnoreIdent);
			this.m_tabCompare.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_tabCompare.Dock")));
			this.m_tabCompare.Enabled = ((bool)(resources.GetObject("m_tabCompare.Enabled")));
			this.m_tabCompare.Font = ((System.Drawing.Font)(resources.GetObject("m_tabCompare.Font")));
			this.m_tabCompare.ImageIndex = ((int)(resources.GetObject("m_tabCompare.ImageIndex")));
			this.m_tabCompare.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_tabCompare.ImeMode")));
			this.m_tabCompare.Location = ((System.Drawing.Point)(resources.GetObject("m_tabCompare.Location")));
			this.m_tabCompare.Name = "m_tabCompare";
			this.m_tabCompare.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_tabCompare.RightToLeft")));
			this.m_tabCompare.Size = ((System.Drawing.Size)(resources.GetObject("m_tabCompare.Size")));
			this.m_tabCompare.TabIndex = ((int)(resources.GetObject("m_tabCompare.TabIndex")));
			this.m_tabCompare.Text = resources.GetString("m_tabCompare.Text");
			this.m_tabCompare.ToolTipText = resources.GetString("m_tabCompare.ToolTipText");
			this.m_tabCompare.Visible = ((bool)(resources.GetObject("m_tabCompare.Visible")));
			// 
			// lblCompareText
			// 
			this.lblCompareText.AccessibleDescription = resources.GetString("lblCompareText.AccessibleDescription");
			this.lblCompareText.AccessibleName = resources.GetString("lblCompareText.AccessibleName");
			this.lblCompareText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCompareText.Anchor")));
			this.lblCompareText.AutoSize = ((bool)(resources.GetObject("lblCompareText.AutoSize")));
			this.lblCompareText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCompareText.Dock")));
			this.lblCompareText.Enabled = ((bool)(resources.GetObject("lblCompareText.Enabled")));
			this.lblCompareText.Font = ((System.Drawing.Font)(resources.GetObject("lblCompareText.Font")));
			this.lblCompareText.Image = ((System.Drawing.Image)(resources.GetObject("lblCompareText.Image")));
			this.lblCompareText.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompareText.ImageAlign")));
			this.lblCompareText.ImageIndex = ((int)(resources.GetObject("lblCompareText.ImageIndex")));
			this.lblCompareText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCompareText.ImeMode")));
			this.lblCompareText.Location = ((System.Drawing.Point)(resources.GetObject("lblCompareText.Location")));
			this.lblCompareText.Name = "lblCompareText";
			this.lblCompareText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCompareText.RightToLeft")));
			this.lblCompareText.Size = ((System.Drawing.Size)(resources.GetObject("lblCompareText.Size")));
			this.lblCompareText.TabIndex = ((int)(resources.GetObject("lblCompareText.TabIndex")));
			this.lblCompareText.Text = resources.GetString("lblCompareText.Text");
			this.lblCompareText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCompareText.TextAlign")));
			this.lblCompareText.Visible = ((bool)(resources.GetObject("lblCompareText.Visible")));
			// 
			// lbl2
			// 
			this.lbl2.AccessibleDescription = resources.GetString("lbl2.AccessibleDescription");
			this.lbl2.AccessibleName = resources.GetString("lbl2.AccessibleName");
			this.lbl2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl2.Anchor")));
			this.lbl2.AutoSize = ((bool)(resources.GetObject("lbl2.AutoSize")));
			this.lbl2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbl2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl2.Dock")));
			this.lbl2.Enabled = ((bool)(resources.GetObject("lbl2.Enabled")));
			this.lbl2.Font = ((System.Drawing.Font)(resources.GetObject("lbl2.Font")));
			this.lbl2.Image = ((System.Drawing.Image)(resources.GetObject("lbl2.Image")));
			this.lbl2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl2.ImageAlign")));
			this.lbl2.ImageIndex = ((int)(resources.GetObject("lbl2.ImageIndex")));
			this.lbl2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl2.ImeMode")));
			this.lbl2.Location = ((System.Drawing.Point)(resources.GetObject("lbl2.Location")));
			this.lbl2.Name = "lbl2";
			this.lbl2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl2.RightToLeft")));
			this.lbl2.Size = ((System.Drawing.Size)(resources.GetObject("lbl2.Size")));
			this.lbl2.TabIndex = ((int)(resources.GetObject("lbl2.TabIndex")));
			this.lbl2.Text = resources.GetString("lbl2.Text");
			this.lbl2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl2.TextAlign")));
			this.lbl2.Visible = ((bool)(resources.GetObject("lbl2.Visible")));
			// 
			// m_pictureBoxCompare
			// 
			this.m_pictureBoxCompare.AccessibleDescription = resources.GetString("m_pictureBoxCompare.AccessibleDescription");
			this.m_pictureBoxCompare.AccessibleName = resources.GetString("m_pictureBoxCompare.AccessibleName");
			this.m_pictureBoxCompare.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureBoxCompare.Anchor")));
			this.m_pictureBoxCompare.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxCompare.BackgroundImage")));
			this.m_pictureBoxCompare.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pictureBoxCompare.Dock")));
			this.m_pictureBoxCompare.Enabled = ((bool)(resources.GetObject("m_pictureBoxCompare.Enabled")));
			this.m_pictureBoxCompare.Font = ((System.Drawing.Font)(resources.GetObject("m_pictureBoxCompare.Font")));
			this.m_pictureBoxCompare.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxCompare.Image")));
			this.m_pictureBoxCompare.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pictureBoxCompare.ImeMode")));
			this.m_pictureBoxCompare.Location = ((System.Drawing.Point)(resources.GetObject("m_pictureBoxCompare.Location")));
			this.m_pictureBoxCompare.Name = "m_pictureBoxCompare";
			this.m_pictureBoxCompare.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pictureBoxCompare.RightToLeft")));
			this.m_pictureBoxCompare.Size = ((System.Drawing.Size)(resources.GetObject("m_pictureBoxCompare.Size")));
			this.m_pictureBoxCompare.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_pictureBoxCompare.SizeMode")));
			this.m_pictureBoxCompare.TabIndex = ((int)(resources.GetObject("m_pictureBoxCompare.TabIndex")));
			this.m_pictureBoxCompare.TabStop = false;
			this.m_pictureBoxCompare.Text = resources.GetString("m_pictureBoxCompare.Text");
			this.m_pictureBoxCompare.Visible = ((bool)(resources.GetObject("m_pictureBoxCompare.Visible")));
			// 
			// m_checkIgnoreVersion
			// 
			this.m_checkIgnoreVersion.AccessibleDescription = resources.GetString("m_checkIgnoreVersion.AccessibleDescription");
			this.m_checkIgnoreVersion.AccessibleName = resources.GetString("m_checkIgnoreVersion.AccessibleName");
			this.m_checkIgnoreVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreVersion.Anchor")));
			this.m_checkIgnoreVersion.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreVersion.Appearance")));
			this.m_checkIgnoreVersion.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreVersion.BackgroundImage")));
			this.m_checkIgnoreVersion.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreVersion.CheckAlign")));
			this.m_checkIgnoreVersion.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreVersion.Dock")));
			this.m_checkIgnoreVersion.Enabled = ((bool)(resources.GetObject("m_checkIgnoreVersion.Enabled")));
			this.m_checkIgnoreVersion.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreVersion.FlatStyle")));
			this.m_checkIgnoreVersion.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreVersion.Font")));
			this.m_checkIgnoreVersion.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreVersion.Image")));
			this.m_checkIgnoreVersion.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreVersion.ImageAlign")));
			this.m_checkIgnoreVersion.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreVersion.ImageIndex")));
			this.m_checkIgnoreVersion.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreVersion.ImeMode")));
			this.m_checkIgnoreVersion.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreVersion.Location")));
			this.m_checkIgnoreVersion.Name = "m_checkIgnoreVersion";
			this.m_checkIgnoreVersion.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreVersion.RightToLeft")));
			this.m_checkIgnoreVersion.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreVersion.Size")));
			this.m_checkIgnoreVersion.TabIndex = ((int)(resources.GetObject("m_checkIgnoreVersion.TabIndex")));
			this.m_checkIgnoreVersion.Text = resources.GetString("m_checkIgnoreVersion.Text");
			this.m_checkIgnoreVersion.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreVersion.TextAlign")));
			this.m_checkIgnoreVersion.Visible = ((bool)(resources.GetObject("m_checkIgnoreVersion.Visible")));
			// 
			// m_checkIgnoreActivity
			// 
			this.m_checkIgnoreActivity.AccessibleDescription = resources.GetString("m_checkIgnoreActivity.AccessibleDescription");
			this.m_checkIgnoreActivity.AccessibleName = resources.GetString("m_checkIgnoreActivity.AccessibleName");
			this.m_checkIgnoreActivity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreActivity.Anchor")));
			this.m_checkIgnoreActivity.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreActivity.Appearance")));
			this.m_checkIgnoreActivity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreActivity.BackgroundImage")));
			this.m_checkIgnoreActivity.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreActivity.CheckAlign")));
			this.m_checkIgnoreActivity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreActivity.Dock")));
			this.m_checkIgnoreActivity.Enabled = ((bool)(resources.GetObject("m_checkIgnoreActivity.Enabled")));
			this.m_checkIgnoreActivity.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreActivity.FlatStyle")));
			this.m_checkIgnoreActivity.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreActivity.Font")));
			this.m_checkIgnoreActivity.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreActivity.Image")));
			this.m_checkIgnoreActivity.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreActivity.ImageAlign")));
			this.m_checkIgnoreActivity.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreActivity.ImageIndex")));
			this.m_checkIgnoreActivity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreActivity.ImeMode")));
			this.m_checkIgnoreActivity.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreActivity.Location")));
			this.m_checkIgnoreActivity.Name = "m_checkIgnoreActivity";
			this.m_checkIgnoreActivity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreActivity.RightToLeft")));
			this.m_checkIgnoreActivity.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreActivity.Size")));
			this.m_checkIgnoreActivity.TabIndex = ((int)(resources.GetObject("m_checkIgnoreActivity.TabIndex")));
			this.m_checkIgnoreActivity.Text = resources.GetString("m_checkIgnoreActivity.Text");
			this.m_checkIgnoreActivity.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreActivity.TextAlign")));
			this.m_checkIgnoreActivity.Visible = ((bool)(resources.GetObject("m_checkIgnoreActivity.Visible")));
			// 
			// m_checkIgnoreCreator
			// 
			this.m_checkIgnoreCreator.AccessibleDescription = resources.GetString("m_checkIgnoreCreator.AccessibleDescription");
			this.m_checkIgnoreCreator.AccessibleName = resources.GetString("m_checkIgnoreCreator.AccessibleName");
			this.m_checkIgnoreCreator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreCreator.Anchor")));
			this.m_checkIgnoreCreator.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreCreator.Appearance")));
			this.m_checkIgnoreCreator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreCreator.BackgroundImage")));
			this.m_checkIgnoreCreator.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreCreator.CheckAlign")));
			this.m_checkIgnoreCreator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreCreator.Dock")));
			this.m_checkIgnoreCreator.Enabled = ((bool)(resources.GetObject("m_checkIgnoreCreator.Enabled")));
			this.m_checkIgnoreCreator.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreCreator.FlatStyle")));
			this.m_checkIgnoreCreator.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreCreator.Font")));
			this.m_checkIgnoreCreator.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreCreator.Image")));
			this.m_checkIgnoreCreator.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreCreator.ImageAlign")));
			this.m_checkIgnoreCreator.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreCreator.ImageIndex")));
			this.m_checkIgnoreCreator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreCreator.ImeMode")));
			this.m_checkIgnoreCreator.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreCreator.Location")));
			this.m_checkIgnoreCreator.Name = "m_checkIgnoreCreator";
			this.m_checkIgnoreCreator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreCreator.RightToLeft")));
			this.m_checkIgnoreCreator.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreCreator.Size")));
			this.m_checkIgnoreCreator.TabIndex = ((int)(resources.GetObject("m_checkIgnoreCreator.TabIndex")));
			this.m_checkIgnoreCreator.Text = resources.GetString("m_checkIgnoreCreator.Text");
			this.m_checkIgnoreCreator.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreCreator.TextAlign")));
			this.m_checkIgnoreCreator.Visible = ((bool)(resources.GetObject("m_checkIgnoreCreator.Visible")));
			// 
			// m_checkIgnoreDate
			// 
			this.m_checkIgnoreDate.AccessibleDescription = resources.GetString("m_checkIgnoreDate.AccessibleDescription");
			this.m_checkIgnoreDate.AccessibleName = resources.GetString("m_checkIgnoreDate.AccessibleName");
			this.m_checkIgnoreDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreDate.Anchor")));
			this.m_checkIgnoreDate.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreDate.Appearance")));
			this.m_checkIgnoreDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreDate.BackgroundImage")));
			this.m_checkIgnoreDate.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreDate.CheckAlign")));
			this.m_checkIgnoreDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreDate.Dock")));
			this.m_checkIgnoreDate.Enabled = ((bool)(resources.GetObject("m_checkIgnoreDate.Enabled")));
			this.m_checkIgnoreDate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreDate.FlatStyle")));
			this.m_checkIgnoreDate.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreDate.Font")));
			this.m_checkIgnoreDate.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreDate.Image")));
			this.m_checkIgnoreDate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreDate.ImageAlign")));
			this.m_checkIgnoreDate.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreDate.ImageIndex")));
			this.m_checkIgnoreDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreDate.ImeMode")));
			this.m_checkIgnoreDate.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreDate.Location")));
			this.m_checkIgnoreDate.Name = "m_checkIgnoreDate";
			this.m_checkIgnoreDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreDate.RightToLeft")));
			this.m_checkIgnoreDate.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreDate.Size")));
			this.m_checkIgnoreDate.TabIndex = ((int)(resources.GetObject("m_checkIgnoreDate.TabIndex")));
			this.m_checkIgnoreDate.Text = resources.GetString("m_checkIgnoreDate.Text");
			this.m_checkIgnoreDate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreDate.TextAlign")));
			this.m_checkIgnoreDate.Visible = ((bool)(resources.GetObject("m_checkIgnoreDate.Visible")));
			// 
			// m_checkIgnoreIdent
			// 
			this.m_checkIgnoreIdent.AccessibleDescription = resources.GetString("m_checkIgnoreIdent.AccessibleDescription");
			this.m_checkIgnoreIdent.AccessibleName = resources.GetString("m_checkIgnoreIdent.AccessibleName");
			this.m_checkIgnoreIdent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkIgnoreIdent.Anchor")));
			this.m_checkIgnoreIdent.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkIgnoreIdent.Appearance")));
			this.m_checkIgnoreIdent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreIdent.BackgroundImage")));
			this.m_checkIgnoreIdent.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreIdent.CheckAlign")));
			this.m_checkIgnoreIdent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkIgnoreIdent.Dock")));
			this.m_checkIgnoreIdent.Enabled = ((bool)(resources.GetObject("m_checkIgnoreIdent.Enabled")));
			this.m_checkIgnoreIdent.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkIgnoreIdent.FlatStyle")));
			this.m_checkIgnoreIdent.Font = ((System.Drawing.Font)(resources.GetObject("m_checkIgnoreIdent.Font")));
			this.m_checkIgnoreIdent.Image = ((System.Drawing.Image)(resources.GetObject("m_checkIgnoreIdent.Image")));
			this.m_checkIgnoreIdent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreIdent.ImageAlign")));
			this.m_checkIgnoreIdent.ImageIndex = ((int)(resources.GetObject("m_checkIgnoreIdent.ImageIndex")));
			this.m_checkIgnoreIdent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkIgnoreIdent.ImeMode")));
			this.m_checkIgnoreIdent.Location = ((System.Drawing.Point)(resources.GetObject("m_checkIgnoreIdent.Location")));
			this.m_checkIgnoreIdent.Name = "m_checkIgnoreIdent";
			this.m_checkIgnoreIdent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkIgnoreIdent.RightToLeft")));
			this.m_checkIgnoreIdent.Size = ((System.Drawing.Size)(resources.GetObject("m_checkIgnoreIdent.Size")));
			this.m_checkIgnoreIdent.TabIndex = ((int)(resources.GetObject("m_checkIgnoreIdent.TabIndex")));
			this.m_checkIgnoreIdent.Text = resources.GetString("m_checkIgnoreIdent.Text");
			this.m_checkIgnoreIdent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkIgnoreIdent.TextAlign")));
			this.m_checkIgnoreIdent.Visible = ((bool)(resources.GetObject("m_checkIgnoreIdent.Visible")));
			// 
			// pnlbottom
			// 
			this.pnlbottom.AccessibleDescription = resources.GetString("pnlbottom.AccessibleDescription");
			this.pnlbottom.AccessibleName = resources.GetString("pnlbottom.AccessibleName");
			this.pnlbottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlbottom.Anchor")));
			this.pnlbottom.AutoScroll = ((bool)(resources.GetObject("pnlbottom.AutoScroll")));
			this.pnlbottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlbottom.AutoScrollMargin")));
			this.pnlbottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlbottom.AutoScrollMinSize")));
			this.pnlbottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlbottom.BackgroundImage")));
			this.pnlbottom.Controls.Add(this.btnOk);
			this.pnlbottom.Controls.Add(this.btnCancel);
			this.pnlbottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlbottom.Dock")));
			this.pnlbottom.Enabled = ((bool)(resources.GetObject("pnlbottom.Enabled")));
			this.pnlbottom.Font = ((System.Drawing.Font)(resources.GetObject("pnlbottom.Font")));
			this.pnlbottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlbottom.ImeMode")));
			this.pnlbottom.Location = ((System.Drawing.Point)(resources.GetObject("pnlbottom.Location")));
			this.pnlbottom.Name = "pnlbottom";
			this.pnlbottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlbottom.RightToLeft")));
			this.pnlbottom.Size = ((System.Drawing.Size)(resources.GetObject("pnlbottom.Size")));
			this.pnlbottom.TabIndex = ((int)(resources.GetObject("pnlbottom.TabIndex")));
			this.pnlbottom.Text = resources.GetString("pnlbottom.Text");
			this.pnlbottom.Visible = ((bool)(resources.GetObject("pnlbottom.Visible")));
			// 
			// btnOk
			// 
			this.btnOk.AccessibleDescription = resources.GetString("btnOk.AccessibleDescription");
			this.btnOk.AccessibleName = resources.GetString("btnOk.AccessibleName");
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOk.Anchor")));
			this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOk.Dock")));
			this.btnOk.Enabled = ((bool)(resources.GetObject("btnOk.Enabled")));
			this.btnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOk.FlatStyle")));
			this.btnOk.Font = ((System.Drawing.Font)(resources.GetObject("btnOk.Font")));
			this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
			this.btnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.ImageAlign")));
			this.btnOk.ImageIndex = ((int)(resources.GetObject("btnOk.ImageIndex")));
			this.btnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOk.ImeMode")));
			this.btnOk.Location = ((System.Drawing.Point)(resources.GetObject("btnOk.Location")));
			this.btnOk.Name = "btnOk";
			this.btnOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOk.RightToLeft")));
			this.btnOk.Size = ((System.Drawing.Size)(resources.GetObject("btnOk.Size")));
			this.btnOk.TabIndex = ((int)(resources.GetObject("btnOk.TabIndex")));
			this.btnOk.Text = resources.GetString("btnOk.Text");
			this.btnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.TextAlign")));
			this.btnOk.Visible = ((bool)(resources.GetObject("btnOk.Visible")));
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
			this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
			this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
			this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
			this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
			this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
			this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
			this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
			this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
			this.btnCancel.Text = resources.GetString("btnCancel.Text");
			this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pnlMain
			// 
			this.pnlMain.AccessibleDescription = resources.GetString("pnlMain.AccessibleDescription");
			this.pnlMain.AccessibleName = resources.GetString("pnlMain.AccessibleName");
			this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlMain.Anchor")));
			this.pnlMain.AutoScroll = ((bool)(resources.GetObject("pnlMain.AutoScroll")));
			this.pnlMain.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlMain.AutoScrollMargin")));
			this.pnlMain.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlMain.AutoScrollMinSize")));
			this.pnlMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMain.BackgroundImage")));
			this.pnlMain.Controls.Add(this.tabControl);
			this.pnlMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlMain.Dock")));
			this.pnlMain.DockPadding.Left = 6;
			this.pnlMain.DockPadding.Right = 6;
			this.pnlMain.DockPadding.Top = 8;
			this.pnlMain.Enabled = ((bool)(resources.GetObject("pnlMain.Enabled")));
			this.pnlMain.Font = ((System.Drawing.Font)(resources.GetObject("pnlMain.Font")));
			this.pnlMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlMain.ImeMode")));
			this.pnlMain.Location = ((System.Drawing.Point)(resources.GetObject("pnlMain.Location")));
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlMain.RightToLeft")));
			this.pnlMain.Size = ((System.Drawing.Size)(resources.GetObject("pnlMain.Size")));
			this.pnlMain.TabIndex = ((int)(resources.GetObject("pnlMain.TabIndex")));
			this.pnlMain.Text = resources.GetString("pnlMain.Text");
			this.pnlMain.Visible = ((bool)(resources.GetObject("pnlMain.Visible")));
			// 
			// OptionsDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.pnlbottom);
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
			this.Name = "OptionsDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.tabControl.ResumeLayout(false);
			this.m_tabSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_numericUpDown)).EndInit();
			this.m_tabRegistration.ResumeLayout(false);
			this.m_tabCompare.ResumeLayout(false);
			this.pnlbottom.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each checkbox is set by masking its flag out of the stored enum and testing for a
		/// nonzero result. For example, if IgnorePropertyTypes has the Creator and Version bits
		/// set, only m_checkIgnoreCreator and m_checkIgnoreVersion end up checked.
		/// </summary>
		private void loadData() {
			m_checkIgnoreDate.Checked = (Settings.Project.IgnorePropertyTypes & PropertyType.CreateModifyDate) > 0;
			m_checkIgnoreIdent.Checked = (Settings.Project.IgnorePropertyTypes & PropertyType.Identifier) > 0;
			m_checkIgnoreCreator.Checked = (Settings.Project.IgnorePropertyTypes & PropertyType.Creator) > 0;
			m_checkIgnoreActivity.Checked = (Settings.Project.IgnorePropertyTypes & PropertyType.Activity) > 0;
			m_checkIgnoreVersion.Checked = (Settings.Project.IgnorePropertyTypes & PropertyType.Version) > 0;

			m_checkConfiguration.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Configuration) > 0;
		    m_checkDatabases.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Databases) > 0;
		    // These two lines test the same bit with complementary conditions, so exactly one of
		    // the radio buttons is checked.
		    m_radioAll.Checked = (Settings.Project.IgnoreNotExists & RegistrationType.Databases) <= 0;
		    m_radioExisting.Checked = (Settings.Project.IgnoreNotExists & RegistrationType.Databases) > 0;

		    m_checkMetadata.Checked = (Settings.Project.RegistrationTypes & RegistrationType.MetaData) > 0;
			m_checkLocalPackages.Checked = (Settings.Project.RegistrationTypes & RegistrationType.LocalPackages) > 0;
			m_checkLogins.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Logins) > 0;
			m_checkLinked.Checked = (Settings.Project.RegistrationTypes & RegistrationType.LinkedServers) > 0;
			m_checkRoles.Checked = (Settings.Project.RegistrationTypes & RegistrationType.ServerRoles) > 0;
			m_checkOperators.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Operators) > 0;
			m_checkJobs.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Jobs) > 0;
			m_checkMessages.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Messages) > 0;
			m_checkCategories.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Categories) > 0;
			m_checkAlerts.Checked = (Settings.Project.RegistrationTypes & RegistrationType.Alerts) > 0;
			m_checkSqlServerAgent.Checked = (Settings.Project.RegistrationTypes & RegistrationType.SqlServerAgent) > 0;

			//settings
			m_checkUseHiLight.Checked = Settings.EnableSyntaxHighlight;
			m_checkSavePwd.Checked = Settings.AllowSavePassword;
			m_recentFiles.Checked = Settings.RecentFilesMax > 0;
			// A stored value of 0 means recent files are off. It cannot be assigned to the
			// spinner, whose Minimum is 1, so the spinner shows 5 instead. For example,
			// RecentFilesMax = 0 gives an unchecked box and a disabled spinner reading 5.
			if (Settings.RecentFilesMax > 0)
				m_numericUpDown.Value = Settings.RecentFilesMax;
			else
				m_numericUpDown.Value = 5;
			// This line is needed even though the handler exists. If m_recentFiles stays at its
			// default unchecked state, CheckedChanged never fires, and the spinner would keep its
			// designer Enabled value.
			m_numericUpDown.Enabled = m_recentFiles.Checked;
			m_connectOnStart.Checked = Settings.ConnectOnStartup;
		}

		/// <summary>
		/// Every option either ORs its flag into the stored enum or clears it with AND NOT, so bits
		/// this dialog does not show are preserved. For example, with IgnorePropertyTypes = Creator
		/// | Version and the version box unchecked, x &amp; ~Version leaves Creator alone.
		/// </summary>
		private void saveData() {

			// ignore
			if (m_checkIgnoreDate.Checked)
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes | PropertyType.CreateModifyDate;
			else
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes & ~PropertyType.CreateModifyDate;
			if (m_checkIgnoreCreator.Checked)
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes | PropertyType.Creator;
			else
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes & ~PropertyType.Creator;
			if (m_checkIgnoreIdent.Checked)
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes | PropertyType.Identifier;
			else
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes & ~PropertyType.Identifier;
			if (m_checkIgnoreActivity.Checked)
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes | PropertyType.Activity;
			else
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes & ~PropertyType.Activity;

			if (m_checkIgnoreVersion.Checked)
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes | PropertyType.Version;
			else
				Settings.Project.IgnorePropertyTypes = Settings.Project.IgnorePropertyTypes & ~PropertyType.Version;


			// types
			if (m_checkConfiguration.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Configuration;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Configuration;

            if (m_checkDatabases.Checked)
                Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Databases;
            else
                Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Databases;

		    // This writes the radio choice into IgnoreNotExists regardless of whether the
		    // Databases checkbox is checked.
		    if (m_radioExisting.Checked)
		        Settings.Project.IgnoreNotExists = Settings.Project.IgnoreNotExists | RegistrationType.Databases;
		    else
		        Settings.Project.IgnoreNotExists = Settings.Project.IgnoreNotExists & ~RegistrationType.Databases;
            
			if (m_checkMetadata.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.MetaData;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.MetaData;
			if (m_checkLocalPackages.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.LocalPackages;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.LocalPackages;
			if (m_checkLogins.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Logins;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Logins;
			if (m_checkLinked.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.LinkedServers;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.LinkedServers;
			if (m_checkOperators.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Operators;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Operators;
			if (m_checkJobs.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Jobs;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Jobs;
			if (m_checkAlerts.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Alerts;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Alerts;
			if (m_checkMessages.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Messages;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Messages;
			if (m_checkCategories.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.Categories;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.Categories;
			if (m_checkSqlServerAgent.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.SqlServerAgent;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.SqlServerAgent;
			if (m_checkRoles.Checked)
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes | RegistrationType.ServerRoles;
			else
				Settings.Project.RegistrationTypes = Settings.Project.RegistrationTypes & ~RegistrationType.ServerRoles;

			//settings
			Settings.EnableSyntaxHighlight = m_checkUseHiLight.Checked;
			Settings.AllowSavePassword = m_checkSavePwd.Checked;
			// An unchecked box writes 0, which loadData reads back as "off". Otherwise the spinner
			// value, from 1 to 10, is stored as an int.
			if (m_recentFiles.Checked)
				Settings.RecentFilesMax = (int)m_numericUpDown.Value;
			else
				Settings.RecentFilesMax = 0;
			Settings.ConnectOnStartup = m_connectOnStart.Checked;

			// Only the project object is saved explicitly here. The application-level Settings
			// properties above are just assigned.
			Settings.Project.SaveAsDefault();

		}

		#region Event Handling
		/// <summary>
		/// saveData runs before DialogResult is set. Setting DialogResult on a modal form closes
		/// it, so saving after that point would happen only once the form is already closing.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e) {
			saveData();
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Closes without calling saveData, so Settings and Settings.Project keep the values they
		/// had when the dialog opened.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}
		#endregion

		/// <summary>
		/// Keeps the spinner usable only while recent files are enabled.
		/// </summary>
		private void m_recentFiles_CheckedChanged(object sender, EventArgs e) {
			m_numericUpDown.Enabled = m_recentFiles.Checked;
		}

		private void m_lblenties_Click(object sender, EventArgs e) {

		}

        /// <summary>
        /// The two radio buttons only make sense while databases are being registered, so they are
        /// enabled only when m_checkDatabases is checked. This handler runs on Click, so loadData
        /// setting Checked does not call it.
        /// </summary>
        private void m_checkDatabases_Click(object sender, EventArgs e)
        {
            m_radioAll.Enabled = m_checkDatabases.Checked;
            m_radioExisting.Enabled = m_checkDatabases.Checked;
        }
	}
}

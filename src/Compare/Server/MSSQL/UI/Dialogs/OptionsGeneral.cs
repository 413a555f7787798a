/*
 * General options page that reads settings into its controls when built and writes them back in
 * Save. Restore Defaults changes only the controls, so settings change only when Save runs. A
 * RecentFilesMax of 0 means the recent-files list is off, and the numeric box, limited to 1 to 10,
 * is enabled only while its check box is checked.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
namespace Quest.Compare.Server.MSSQL.UI.Dialogs
{
    public class OptionsGeneral : OptionControl
	{
		private CheckBox m_connectOnStart;
		private Label m_lblenties;
		private NumericUpDown m_numericUpDown;
		private CheckBox m_recentFiles;
		private CheckBox m_checkSavePwd;
		private CheckBox m_checkUseHiLight;
		private Label label4;
		private Label lblGeneralText;
		private PictureBox m_pictureSettings;
		private System.ComponentModel.Container components = null;

		public OptionsGeneral()
		{
			InitializeComponent();

			MyInitializeComponent();
			//Copy initial values from Repository to UI
			m_checkUseHiLight.Checked = Settings.EnableSyntaxHighlight;
            m_checkSavePwd.Checked = Settings.AllowSavePassword;
            m_recentFiles.Checked = Settings.RecentFilesMax > 0;
            // Zero or less unchecks the box and shows 5, because 0 is outside the box's 1 to 10
            // range.
            if (Settings.RecentFilesMax > 0)
            {
                m_numericUpDown.Value = Settings.RecentFilesMax;
            }
            else
            {
                m_numericUpDown.Value = 5;
            }
            m_numericUpDown.Enabled = m_recentFiles.Checked;
            m_connectOnStart.Checked = Settings.ConnectOnStartup;
		}

		public override void Save()
		{
			base.Save();
			//Copy values from UI to Repository
			Settings.EnableSyntaxHighlight = m_checkUseHiLight.Checked;
			Settings.AllowSavePassword = m_checkSavePwd.Checked;
			// Unchecked saves 0, which the constructor reads back as off; checked with 7 saves 7.
			if (m_recentFiles.Checked)
			{
				Settings.RecentFilesMax = (int)m_numericUpDown.Value;
			}
			else
			{
				Settings.RecentFilesMax = 0;
			}
			Settings.ConnectOnStartup = m_connectOnStart.Checked;
		}

		public void HideTitle()
		{
			m_pictureSettings.Visible = false;
			lblGeneralText.Visible = false;
			label4.Visible = false;
			// Every control moves up by label4's Top, so label4 lands at 0 and the rest keep their
			// spacing; with Top 40, a control at 60 moves to 20.
			int heightdelta = label4.Top;
			foreach (Control control in Controls)
			{
				control.Top = control.Top - heightdelta;
			}
		}

		public override bool InToad
		{
			get { return base.InToad; }
			set
			{
                base.InToad = value;
				// Hides the recent-files controls; setting false does not show them again.
				if (value == true)
				{
                    m_recentFiles.Visible = false;
                    m_numericUpDown.Visible = false;
                    m_lblenties.Visible = false;
				}
			}
		}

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

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsGeneral));
			this.m_connectOnStart = new CheckBox();
			this.m_lblenties = new Label();
			this.m_numericUpDown = new NumericUpDown();
			this.m_recentFiles = new CheckBox();
			this.m_checkSavePwd = new CheckBox();
			this.m_checkUseHiLight = new CheckBox();
			this.label4 = new Label();
			this.lblGeneralText = new Label();
			this.m_pictureSettings = new PictureBox();
			((ISupportInitialize)(this.m_numericUpDown)).BeginInit();
			((ISupportInitialize)(this.m_pictureSettings)).BeginInit();
			this.SuspendLayout();
			// 
			// m_connectOnStart
			// 
			resources.ApplyResources(this.m_connectOnStart, "m_connectOnStart");
			this.m_connectOnStart.Name = "m_connectOnStart";
			// 
			// m_lblenties
			// 
			resources.ApplyResources(this.m_lblenties, "m_lblenties");
			this.m_lblenties.Name = "m_lblenties";
			// 
			// m_numericUpDown
			// 
			resources.ApplyResources(this.m_numericUpDown, "m_numericUpDown");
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
			this.m_numericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// m_recentFiles
			// 
			resources.ApplyResources(this.m_recentFiles, "m_recentFiles");
			this.m_recentFiles.Name = "m_recentFiles";
			this.m_recentFiles.Click += new System.EventHandler(this.m_recentFiles_Click);
			// 
			// m_checkSavePwd
			// 
			resources.ApplyResources(this.m_checkSavePwd, "m_checkSavePwd");
			this.m_checkSavePwd.Name = "m_checkSavePwd";
			// 
			// m_checkUseHiLight
			// 
			resources.ApplyResources(this.m_checkUseHiLight, "m_checkUseHiLight");
			this.m_checkUseHiLight.Name = "m_checkUseHiLight";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Name = "label4";
			// 
			// lblGeneralText
			// 
			resources.ApplyResources(this.lblGeneralText, "lblGeneralText");
			this.lblGeneralText.Name = "lblGeneralText";
			// 
			// m_pictureSettings
			// 
			resources.ApplyResources(this.m_pictureSettings, "m_pictureSettings");
			this.m_pictureSettings.Name = "m_pictureSettings";
			this.m_pictureSettings.TabStop = false;
			// 
			// OptionsGeneral
			// 
			this.Controls.Add(this.m_connectOnStart);
			this.Controls.Add(this.m_lblenties);
			this.Controls.Add(this.m_numericUpDown);
			this.Controls.Add(this.m_recentFiles);
			this.Controls.Add(this.m_checkSavePwd);
			this.Controls.Add(this.m_checkUseHiLight);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblGeneralText);
			this.Controls.Add(this.m_pictureSettings);
			resources.ApplyResources(this, "$this");
			this.Name = "OptionsGeneral";
			this.Controls.SetChildIndex(this.m_pictureSettings, 0);
			this.Controls.SetChildIndex(this.lblGeneralText, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.m_checkUseHiLight, 0);
			this.Controls.SetChildIndex(this.m_checkSavePwd, 0);
			this.Controls.SetChildIndex(this.m_recentFiles, 0);
			this.Controls.SetChildIndex(this.m_numericUpDown, 0);
			this.Controls.SetChildIndex(this.m_lblenties, 0);
			this.Controls.SetChildIndex(this.m_connectOnStart, 0);
			((ISupportInitialize)(this.m_numericUpDown)).EndInit();
			((ISupportInitialize)(this.m_pictureSettings)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Hooks the base class event so its button resets this page.
		/// </summary>
		private void MyInitializeComponent()
		{
			RestoreDefaults += new EventHandler(this.ButtonRestoreDefault_Click);
		}

		private void m_recentFiles_Click(object sender, EventArgs e)
		{
			// Click fires after the check state has toggled, so this follows the new state.
			m_numericUpDown.Enabled = m_recentFiles.Checked;
		}

		private void ButtonRestoreDefault_Click(object sender, EventArgs e)
		{
			m_checkUseHiLight.Checked=true;
			m_checkSavePwd.Checked=false;
			m_recentFiles.Checked=true;
			m_numericUpDown.Enabled=true;
			m_connectOnStart.Checked = true;
			m_numericUpDown.Value = 5;
			// ResetText makes the box show its Value again.
			m_numericUpDown.ResetText();
		}
	}
}

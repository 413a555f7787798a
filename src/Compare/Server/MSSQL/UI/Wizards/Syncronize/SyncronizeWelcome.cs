/*
 * Welcome page of the server synchronize wizard, with a trial panel below the banner. The
 * constructor fills the captions and checkbox from resource strings. Ticking the checkbox writes
 * the inverse of its state to the registry through ShowWelcomeStep. The static getter reads that
 * value back and treats a missing or unreadable value as true. When the page is selected it
 * refreshes the owning wizard form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows;
using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	public class SyncronizeWelcome : WizardControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox m_picImage;
		private System.Windows.Forms.Panel m_pnlMessage;
		private System.Windows.Forms.Label m_lblBannerCaption;
		private System.Windows.Forms.Label m_lblBannerText;
		private System.Windows.Forms.CheckBox m_chkHideStep;
		private System.Windows.Forms.Panel m_pnlTop;
		private System.Windows.Forms.Panel pnlBody;
		private System.Windows.Forms.Panel pnlBottom;
		private Quest.Compare.Server.MSSQL.UI.Dialogs.TrialPanelControl trialPanelControl1;
		public SyncronizeWelcome():base()
		{

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.StepName = "Welcome";
			this.Caption = Settings.GetResString("SynchronizeWelcomeCaption");
			this.BannerCaption = Settings.GetResString("SynchronizeWelcomeBannerCaption");
			this.BannerText = Settings.GetResString("SynchronizeWelcomeBannerText");
			this.HelpPageName = "/Server_Compare/Synchronize.htm";
			// This runs after InitializeComponent, so these labels replace the designer text with
			// the resource strings just assigned.
			this.m_lblBannerCaption.Text = this.BannerCaption;
			this.m_lblBannerText.Text = this.BannerText;
			this.m_chkHideStep.Text = Settings.GetResString("SynchronizeWelcomeHideStepCheck");
			this.m_chkHideStep.Checked = false;
			// Overrides the designer's SteelBlue so the top panel and caption share one background
			// colour.
			this.m_pnlTop.BackColor = Color.FromArgb(176, 196, 222);
			this.m_lblBannerCaption.BackColor = Color.FromArgb(176, 196, 222);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SyncronizeWelcome));
			this.m_lblBannerCaption = new System.Windows.Forms.Label();
			this.m_picImage = new System.Windows.Forms.PictureBox();
			this.m_pnlMessage = new System.Windows.Forms.Panel();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.m_chkHideStep = new System.Windows.Forms.CheckBox();
			this.pnlBody = new System.Windows.Forms.Panel();
			this.trialPanelControl1 = new Quest.Compare.Server.MSSQL.UI.Dialogs.TrialPanelControl();
			this.m_lblBannerText = new System.Windows.Forms.Label();
			this.m_pnlTop = new System.Windows.Forms.Panel();
			this.m_pnlMessage.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.pnlBody.SuspendLayout();
			this.m_pnlTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lblBannerCaption
			// 
			this.m_lblBannerCaption.BackColor = System.Drawing.Color.SteelBlue;
			this.m_lblBannerCaption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblBannerCaption.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.m_lblBannerCaption.Location = new System.Drawing.Point(11, 11);
			this.m_lblBannerCaption.Name = "m_lblBannerCaption";
			this.m_lblBannerCaption.Size = new System.Drawing.Size(472, 40);
			this.m_lblBannerCaption.TabIndex = 0;
			this.m_lblBannerCaption.Text = "Welcome to the Syncronization Wizard";
			// 
			// m_picImage
			// 
			this.m_picImage.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_picImage.Image = ((System.Drawing.Image)(resources.GetObject("m_picImage.Image")));
			this.m_picImage.Location = new System.Drawing.Point(0, 0);
			this.m_picImage.Name = "m_picImage";
			this.m_picImage.Size = new System.Drawing.Size(138, 393);
			this.m_picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.m_picImage.TabIndex = 1;
			this.m_picImage.TabStop = false;
			// 
			// m_pnlMessage
			// 
			this.m_pnlMessage.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.m_pnlMessage.Controls.Add(this.pnlBottom);
			this.m_pnlMessage.Controls.Add(this.pnlBody);
			this.m_pnlMessage.Controls.Add(this.m_pnlTop);
			this.m_pnlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pnlMessage.Location = new System.Drawing.Point(138, 0);
			this.m_pnlMessage.Name = "m_pnlMessage";
			this.m_pnlMessage.Size = new System.Drawing.Size(494, 352);
			this.m_pnlMessage.TabIndex = 2;
			// 
			// pnlBottom
			// 
			this.pnlBottom.BackColor = System.Drawing.SystemColors.Window;
			this.pnlBottom.Controls.Add(this.m_chkHideStep);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.DockPadding.Left = 11;
			this.pnlBottom.Location = new System.Drawing.Point(0, 320);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(494, 32);
			this.pnlBottom.TabIndex = 9;
			// 
			// m_chkHideStep
			// 
			this.m_chkHideStep.BackColor = System.Drawing.SystemColors.Window;
			this.m_chkHideStep.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_chkHideStep.Location = new System.Drawing.Point(11, 8);
			this.m_chkHideStep.Name = "m_chkHideStep";
			this.m_chkHideStep.Size = new System.Drawing.Size(483, 24);
			this.m_chkHideStep.TabIndex = 0;
			this.m_chkHideStep.Text = "&Do not show this Welcome window in the future";
			this.m_chkHideStep.Click += new System.EventHandler(this.m_chkHideStep_CheckedChanged);
			// 
			// pnlBody
			// 
			this.pnlBody.BackColor = System.Drawing.SystemColors.Window;
			this.pnlBody.Controls.Add(this.trialPanelControl1);
			this.pnlBody.Controls.Add(this.m_lblBannerText);
			this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBody.DockPadding.All = 11;
			this.pnlBody.Location = new System.Drawing.Point(0, 62);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(494, 290);
			this.pnlBody.TabIndex = 8;
			// 
			// trialPanelControl1
			// 
			this.trialPanelControl1.BackColor = System.Drawing.SystemColors.Window;
			this.trialPanelControl1.BackColor2 = System.Drawing.SystemColors.Window;
			this.trialPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trialPanelControl1.Location = new System.Drawing.Point(11, 64);
			this.trialPanelControl1.Name = "trialPanelControl1";
			this.trialPanelControl1.ShowLeftDays = true;
			this.trialPanelControl1.Size = new System.Drawing.Size(472, 215);
			this.trialPanelControl1.TabIndex = 3;
			// 
			// m_lblBannerText
			// 
			this.m_lblBannerText.BackColor = System.Drawing.SystemColors.Window;
			this.m_lblBannerText.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_lblBannerText.Location = new System.Drawing.Point(11, 11);
			this.m_lblBannerText.Name = "m_lblBannerText";
			this.m_lblBannerText.Size = new System.Drawing.Size(472, 53);
			this.m_lblBannerText.TabIndex = 2;
			this.m_lblBannerText.Text = "This wizard will guide you through the process of generating a script to synchron" +
				"ize servers.";
			// 
			// m_pnlTop
			// 
			this.m_pnlTop.Controls.Add(this.m_lblBannerCaption);
			this.m_pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pnlTop.DockPadding.All = 11;
			this.m_pnlTop.Location = new System.Drawing.Point(0, 0);
			this.m_pnlTop.Name = "m_pnlTop";
			this.m_pnlTop.Size = new System.Drawing.Size(494, 62);
			this.m_pnlTop.TabIndex = 7;
			// 
			// SyncronizeWelcome
			// 
			this.Controls.Add(this.m_pnlMessage);
			this.Controls.Add(this.m_picImage);
			this.Name = "SyncronizeWelcome";
			this.Size = new System.Drawing.Size(632, 352);
			this.m_pnlMessage.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.pnlBody.ResumeLayout(false);
			this.m_pnlTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public static bool ShowWelcomeStep
		{
			get
			{
				bool val = true;
				try
				{
					// bool.Parse accepts "True" or "False" in any case, so anything else throws. A
					// failed lookup also throws, either way landing in the catch with val still
					// true.
					val = bool.Parse(Quest.DBAdmin.Common.Sys.RegistryHelper.GetValue(Settings.RegistryKeyRoot, "ShowWelcomeStep").ToString());
				}
				catch (Exception ee)
				{
					Settings.LoggerWrite(ee.Message, SeverityLevels.Error);
				}
				return val;
			}
			set
			{
				Quest.DBAdmin.Common.Sys.RegistryHelper.SetValue(Settings.RegistryKeyRoot, "ShowWelcomeStep", value, true);
			}
		}
		#endregion

		#region wizard base members

		/// <summary>
		/// Return a reference to the SyncronizeWizard for this step.
		/// </summary>
		private SyncronizeWizard wizard
		{
			// Null when the hosting form is not a SyncronizeWizard, so OnSelected needs this page
			// to sit inside one.
			get{return  WizardForm as SyncronizeWizard;}
		}

		protected override  bool HasCaptionBanner(){return false;}
		protected override bool IsOwnerDraw() {return true;}
		public override void OnSelected(WizardControlEventArgs e) 
		{
			this.wizard.Refresh();
		}
		#endregion

		#region event handlers

		/// <summary>
		/// Wired to Click, which fires after the checkbox has toggled, so Checked already holds the
		/// new state. Setting Checked in the constructor does not raise Click, so the registry is
		/// not written at construction.
		/// </summary>
		private void m_chkHideStep_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowWelcomeStep = !m_chkHideStep.Checked;
		}

		#endregion
	}
}

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Quest.Compare.Server.MSSQL.PL;

	/// <summary>
	/// Summary description for SyncronizeLog.
	/// </summary>
	public class SyncronizeLog : Quest.Windows.UI.Wizard.WizardControl
	{
		private Quest.Compare.Server.MSSQL.UI.Dialogs.SyncLogControl m_syncLogControl;

		private bool m_deselecting;

		public SyncronizeLog()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.StepName = "Log";

			this.Caption = Settings.GetResString("SynchronizeLogCaption");
			this.BannerCaption = Settings.GetResString("SynchronizeLogBannerCaption");
			this.BannerText = Settings.GetResString("SynchronizeLogBannerText");

			this.HelpPageName = "";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_syncLogControl = new Quest.Compare.Server.MSSQL.UI.Dialogs.SyncLogControl();
			this.SuspendLayout();
			// 
			// m_syncLogControl
			// 
			this.m_syncLogControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_syncLogControl.DockPadding.Bottom = 11;
			this.m_syncLogControl.DockPadding.Left = 11;
			this.m_syncLogControl.DockPadding.Right = 11;
			this.m_syncLogControl.DockPadding.Top = 7;
			this.m_syncLogControl.Location = new System.Drawing.Point(0, 0);
			this.m_syncLogControl.Name = "m_syncLogControl";
			this.m_syncLogControl.Size = new System.Drawing.Size(552, 320);
			this.m_syncLogControl.TabIndex = 0;
			// 
			// SyncronizeLog
			// 
			this.Controls.Add(this.m_syncLogControl);
			this.Name = "SyncronizeLog";
			this.Size = new System.Drawing.Size(552, 320);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private properties
		private SyncronizeWizard wizard
		{
			get { return this.WizardForm as SyncronizeWizard; }
		}
		#endregion

		#region Overrides
		protected override bool IsOwnerDraw()
		{
			return true;
		}

		/// <summary>
		/// Fires when control is selected first time.
		/// </summary>
		public override void OnFirstSelect()
		{
			TopBanner = wizard.TopBannerList.Images[6];
		}

		/// <summary>
		/// OnSelected event.
		/// </summary>
		public override void OnSelected(Quest.Windows.UI.WizardControlEventArgs e)
		{
			wizard.Refresh();
			// Reloads the log file each time the page is shown.
			m_syncLogControl.LoadLog(this.wizard.Params.SyncHistory.LogFileName);
		}

		/// <summary>
		/// OnDeselecting event.
		/// </summary>
		public override void OnDeselecting(Quest.Windows.UI.WizardControlEventArgs e)
		{
			// The second call comes from the SelectStep below and must be let through, else
			// navigation would loop.
			if (m_deselecting)
			{
				e.Cancel = false;
				m_deselecting = false;
				return;
			}
			// Leaving the log by any direction other than Text is redirected to the Finish step.
			if (e.Direction != Quest.Windows.UI.WizardDirection.Text)
			{
				m_deselecting = true;
				wizard.SelectStep("Finish");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// OnValidating event.
		/// </summary>
		public override bool IsValid(Quest.Windows.UI.ValidationMode mode)
		{
			return true;
		}
		#endregion
	}
}

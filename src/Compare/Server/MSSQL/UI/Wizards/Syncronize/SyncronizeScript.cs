/*
 * Wizard step that builds a synchronisation script and a rollback script for every object in the
 * wizard's SyncObjects list on a worker thread, while showing progress. Selecting the step sets
 * inProgress, which resets state, sizes the progress bar and creates the thread, then posts
 * message 0x8001 so that WndProc starts the thread from the message loop. The worker calls back to
 * the UI thread through Invoke for the start, each step's begin and end, and the stop. The stop
 * clears FileCache and sets inProgress false to move the wizard on. m_running and m_canceled are
 * shared with the Canceling handler, which can pause the worker and end the run after the current
 * object.
 */
namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	using System;
	using System.Drawing;
	using System.Threading;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Quest.Compare.Server.MSSQL.PL;
	using Quest.Compare.Server.MSSQL.PL.SyncManager;

	public class SyncronizeScript : Quest.Windows.UI.Wizard.WizardControl
	{
		private DevExpress.XtraEditors.ProgressBarControl m_progress;
		private System.Windows.Forms.Label m_lblProgressTitle;
		private System.Windows.Forms.Label m_lblTitle;
		private System.Windows.Forms.Label m_lblProgress;

		/// <summary>
		/// Non-null from the time inProgress is set true until it is set false again; inProgress is
		/// read from this field.
		/// </summary>
		private System.Threading.Thread m_thread;
		// Reset while the cancel question is shown; the worker waits on it at its next step.
		private System.Threading.ManualResetEvent m_running = new System.Threading.ManualResetEvent(true);
		/// <summary>
		/// Set on the UI thread by the cancel handler and read by the worker after each object.
		/// </summary>
		private bool m_canceled;
		/// <summary>
		/// Index of the object being shown; it starts at -1 so the first beginStep moves it to 0.
		/// </summary>
		private int m_index = -1;
		private string m_stepInfo = String.Empty;
		private SyncronizeObject m_stepObject;
		private string m_infoStep = String.Empty;

		public SyncronizeScript()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.StepName = "Script";

			this.Caption = Settings.GetResString("SynchronizeScriptCaption");
			this.BannerCaption = Settings.GetResString("SynchronizeScriptBannerCaption");
			this.BannerText = Settings.GetResString("SynchronizeScriptBannerText");

			this.HelpPageName = "qsc260";

			m_lblTitle.Text = Settings.GetResString("SynchronizeScriptTitle");
			m_lblProgressTitle.Text = Settings.GetResString("SynchronizeScriptProgress");
			m_lblProgress.Text = String.Empty;

			m_infoStep = Settings.GetResString("SynchronizeScriptInfoStep");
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
			this.m_progress = new DevExpress.XtraEditors.ProgressBarControl();
			this.m_lblProgress = new System.Windows.Forms.Label();
			this.m_lblProgressTitle = new System.Windows.Forms.Label();
			this.m_lblTitle = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_progress.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// m_progress
			// 
			this.m_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
			this.m_progress.Location = new System.Drawing.Point(82, 56);
			this.m_progress.Name = "m_progress";
			this.m_progress.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.m_progress.Properties.PercentView = false;
			this.m_progress.Properties.Step = 1;
			this.m_progress.Size = new System.Drawing.Size(436, 16);
			this.m_progress.TabIndex = 0;
			this.m_progress.TabStop = false;
			// 
			// m_lblProgress
			// 
			this.m_lblProgress.AutoSize = true;
			this.m_lblProgress.Location = new System.Drawing.Point(33, 32);
			this.m_lblProgress.Name = "m_lblProgress";
			this.m_lblProgress.Size = new System.Drawing.Size(154, 16);
			this.m_lblProgress.TabIndex = 1;
			this.m_lblProgress.Text = "Step name here. Step 1 of 10.";
			this.m_lblProgress.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_lblProgressTitle
			// 
			this.m_lblProgressTitle.Location = new System.Drawing.Point(33, 56);
			this.m_lblProgressTitle.Name = "m_lblProgressTitle";
			this.m_lblProgressTitle.Size = new System.Drawing.Size(64, 23);
			this.m_lblProgressTitle.TabIndex = 2;
			this.m_lblProgressTitle.Text = "Progress:";
			// 
			// m_lblTitle
			// 
			this.m_lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_lblTitle.Location = new System.Drawing.Point(11, 0);
			this.m_lblTitle.Name = "m_lblTitle";
			this.m_lblTitle.Size = new System.Drawing.Size(506, 32);
			this.m_lblTitle.TabIndex = 3;
			this.m_lblTitle.Text = "Execution in progress. Please wait, this process might take few minutes.";
			// 
			// SyncronizeScript
			// 
			this.Controls.Add(this.m_progress);
			this.Controls.Add(this.m_lblProgress);
			this.Controls.Add(this.m_lblTitle);
			this.Controls.Add(this.m_lblProgressTitle);
			this.DockPadding.Left = 11;
			this.DockPadding.Right = 11;
			this.Name = "SyncronizeScript";
			this.Size = new System.Drawing.Size(528, 256);
			((System.ComponentModel.ISupportInitialize)(this.m_progress.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Private properties

		private SyncronizeWizard wizard
		{
			get { return this.WizardForm as SyncronizeWizard; }
		}

		private bool inProgress
		{
			get { return m_thread != null; }
			// Setting true prepares a fresh run and locks the wizard. Setting false, done by
			// generateStop, unlocks it and picks the next step: Objects after a cancel, Finish
			// after an error, otherwise Action.
			set
			{
				if (value)
				{
					m_canceled = false;
					m_index = -1;
					m_stepInfo = String.Empty;
					m_stepObject = null;

					m_progress.Properties.Minimum = 0;
					m_progress.Position = 0;
					// One progress step per object, so with 10 objects the bar is full after the
					// tenth endStep.
					m_progress.Properties.Maximum = this.wizard.Params.SyncObjects.Count;

					// The thread is only created here; WndProc starts it.
					m_thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.generateScript));
					wizard.LockSelectedControl();
				}
				else
				{
					m_index = -1;
					m_stepInfo = String.Empty;
					m_stepObject = null;
					m_thread = null;

					m_lblProgress.Text = String.Empty;
					wizard.UnlockSelectedControl();

					if (m_canceled)
						wizard.SelectStep("Objects");
					else
						if (this.wizard.Params.SyncResult == SyncResult.Error)
							wizard.SelectStep("Finish");
						else
							wizard.SelectStep("Action");
				}

				OnChanged(new Quest.Windows.UI.WizardControlEventArgs(this));
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Fires when control is selected first time.
		/// </summary>
		public override void OnFirstSelect()
		{
			TopBanner = wizard.TopBannerList.Images[3];
		}

		/// <summary>
		/// OnSelecting event.
		/// </summary>
		public override void OnSelecting(Quest.Windows.UI.WizardControlEventArgs e)
		{
			// Going Back from a later step skips this one and lands on Objects, so moving
			// backwards does not regenerate the scripts.
			if (e.Direction == Quest.Windows.UI.WizardDirection.Back)
			{
				wizard.SelectStep("Objects");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// OnSelected event.
		/// </summary>
		public override void OnSelected(Quest.Windows.UI.WizardControlEventArgs e)
		{
			this.inProgress = true;
			wizard.Refresh();
			// Posting the custom message delays the thread start until the message loop runs,
			// after this handler and the refresh have finished.
			Quest.DBAdmin.Common.Repository.BaseForm.PostMessage(Handle, 0x8001, 0, 0);
		}

		/// <summary>
		/// Fires when the user attempts to leave the current control.
		/// </summary>
		public override bool IsValid(Quest.Windows.UI.ValidationMode mode)
		{
			if (this.wizard.Params == null)
				return true;
			// Leaving the step is refused while the worker thread exists.
			if (this.inProgress)
				return false;
			return true;
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x8001)
			{
				if (this.m_thread != null)
					m_thread.Start();
			}
			else
				base.WndProc(ref m);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Runs on the worker thread. An exception from generateObjects marks SyncResult as Error
		/// and appends its message, and generateStop then runs in either case.
		/// </summary>
		private void generateScript()
		{
			m_canceled = false;
			this.Invoke(new ThreadStart(this.generateStart));

			try
			{
				if (!m_canceled)
					generateObjects();
			}
			catch (System.Exception ex)
			{
				this.wizard.Params.SyncResult = SyncResult.Error;
				writeMessage(ex.Message);
			}

			this.Invoke(new ThreadStart(this.generateStop));
		}

		private void generateObjects()
		{
			SyncManager.PasswordsClear();
			foreach (SyncronizeObject item in this.wizard.Params.SyncObjects)
			{
				m_stepObject = item;
				// Blocks here while the cancel question is open.
				m_running.WaitOne();
				this.Invoke(new ThreadStart(this.beginStep));
				try
				{
					item.SyncScript = SyncManager.GetSyncronizeScript(this.wizard.Params.Direction, item.SyncObject, this.wizard.Params.SyncOptions);
					item.BackScript = SyncManager.GetRollbackScript(this.wizard.Params.Direction, item.SyncObject, this.wizard.Params.SyncOptions);
				}
				finally
				{
					// Because this is in the finally block, the progress bar advances even when
					// script generation throws, before the exception reaches generateScript.
					m_running.WaitOne();
					this.Invoke(new ThreadStart(this.endStep));
					m_stepObject = null;
				}

				// Cancel takes effect only after the current object is finished.
				if (m_canceled)
					break;
			}
		}

		private void generateStart()
		{
			m_canceled = false;
			wizard.Canceling += new Quest.Windows.UI.WizardControlEventHandler(this.wizard_Canceling);
		}

		private void generateStop()
		{
			wizard.Canceling -= new Quest.Windows.UI.WizardControlEventHandler(this.wizard_Canceling);
			FileCache.Clear();
			inProgress = false;
		}

		private void beginStep()
		{
			m_index++;
			// The step text gets the object's master caption, its caption, the 1-based position
			// and the total; the third of 10 objects passes 3 and 10.
			setStepInfo(String.Format(m_infoStep,
				((SyncronizeObject)this.wizard.Params.SyncObjects[m_index]).SyncObject.MasterObject.Caption,
				((SyncronizeObject)this.wizard.Params.SyncObjects[m_index]).SyncObject.Caption,
				m_index + 1,
				this.wizard.Params.SyncObjects.Count));
		}

		private void endStep()
		{
			m_progress.PerformStep();
			m_progress.Refresh();
		}

		/// <summary>
		/// Does nothing when the text is unchanged, and marshals to the UI thread when called from
		/// another thread.
		/// </summary>
		private void setStepInfo(string info)
		{
			if (m_stepInfo != info)
			{
				m_stepInfo = info;
				if (m_lblProgress.InvokeRequired)
				{
					this.Invoke(new ThreadStart(this.setStepInfo));
					return;
				}
				this.setStepInfo();
			}
		}

		private void setStepInfo()
		{
			if (m_lblProgress.Text != m_stepInfo)
			{
				m_lblProgress.Text = m_stepInfo;
				m_lblProgress.Refresh();
			}
		}

		private void writeMessage(string message)
		{
			this.wizard.Params.Messages.Append(message);
		}

		private void wizard_Canceling(object sender, Quest.Windows.UI.WizardControlEventArgs e)
		{
			// The wizard's own cancel is always refused here; the run stops through m_canceled and
			// generateStop instead, which sends the wizard back to Objects.
			e.Cancel = true;
			if (m_thread == null)
				return;
			// The worker pauses at its next step while the confirmation box is open and goes on
			// whatever the answer.
			m_running.Reset();
			if (MessageBox.Show(wizard, Settings.GetResString("SynchronizeScriptCancelQuery"), wizard.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				m_canceled = true;
			}
			m_running.Set();
		}

		#endregion
	}
}

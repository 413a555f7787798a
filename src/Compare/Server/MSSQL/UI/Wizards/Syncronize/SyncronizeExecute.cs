/*
 * Runs the chosen synchronization scripts against the target server on a worker thread while
 * showing step text and a progress bar. Selecting the page calls the inProgress setter to reset
 * state and create the thread. It then posts a private window message so the thread starts only
 * after the page is shown. The worker connects, runs a start script, each object's script and a
 * stop script, refreshes the affected objects, and disconnects. UI work is marshalled back through
 * Invoke. The worker and the Cancel handler share m_canceled, m_canCancel and m_running, and the
 * outcome is stored in wizard.Params before the wizard moves to Finish.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Quest.Windows.UI.Wizard;
using Quest.Windows.UI;
using Quest.DBAdmin.Common.Repository;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.SyncManager;
using Quest.Compare.Server.MSSQL.PL.Components;
using System.Data.SqlClient;
using DevExpress.XtraEditors;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	public class SyncronizeExecute : WizardControl
	{
		#region Controls

		private ProgressBarControl	m_progress;
		private Label	m_lblProgressTitle;
		private Label	m_lblTitle;
		private Label	m_lblProgress;

		#endregion Controls

		#region Local scope variables

		// Message posted to start the execution thread
		private const int		WM_START_EXECUTION = 0x8001;

		// Progress info variables
		private Thread			m_thread = null;
		// Reset while the cancel question is shown; the worker waits on it at its next step.
		private ManualResetEvent	m_running = new ManualResetEvent(true);
		/// <summary>
		/// Set only by the Cancel handler on the UI thread; the worker checks it after each object
		/// has been logged.
		/// </summary>
		private bool			m_canceled = false;
		/// <summary>
		/// True only between executeStart and executeFinishing, so Cancel requests during refresh
		/// and disconnect are ignored.
		/// </summary>
		private bool			m_canCancel = false;
		/// <summary>
		/// Starts at -1 so the first beginStep moves it to 0, the index of the first object the
		/// worker loop visits.
		/// </summary>
		private	int				m_index = -1;
		private string			m_stepInfo = string.Empty;
		private string			m_infoConnect = string.Empty;
		private string			m_infoStep = string.Empty;
		private string			m_infoRefresh = string.Empty;
		private string			m_infoDisconnect = string.Empty;
		/// <summary>
		/// While this is non-null, writeMessage adds text to this object's SyncLog instead of
		/// Params.Messages, and executeCommands updates its SyncResult.
		/// </summary>
		private SyncronizeObject	m_stepObject = null;

		#endregion Local scope variables

		public SyncronizeExecute()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();


			// Wizard properties
			StepName = "Execute";
			Caption = Settings.GetResString("SynchronizeExecuteCaption");
			BannerCaption = Settings.GetResString("SynchronizeExecuteBannerCaption");
			BannerText = Settings.GetResString("SynchronizeExecuteBannerText");
			HelpPageName = "";

			// Local resources
			m_lblTitle.Text = Settings.GetResString("StepExecutionText");
			m_lblTitle.Text = Settings.GetResString("SynchronizeExecuteTitle");
			m_lblProgressTitle.Text = Settings.GetResString("SynchronizeExecuteProgress");
			m_lblProgress.Text = string.Empty;

			// Connect and disconnect receive the server text as {0}. The step text receives the
			// master caption, object caption, 1-based index and total. The refresh text receives
			// the object caption.
			m_infoConnect = Settings.GetResString("SynchronizeExecuteInfoConnect");
			m_infoStep = Settings.GetResString("SynchronizeExecuteInfoStep");
			m_infoRefresh = Settings.GetResString("SynchronizeExecuteInfoRefresh");
			m_infoDisconnect = Settings.GetResString("SynchronizeExecuteInfoDisconnect");

		}

		#region Dispose

		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Designer generated code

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
			this.m_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.m_progress.Location = new System.Drawing.Point(82, 56);
			this.m_progress.Name = "m_progress";
			this.m_progress.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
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
			// SyncronizeExecute
			// 
			this.Controls.Add(this.m_progress);
			this.Controls.Add(this.m_lblProgress);
			this.Controls.Add(this.m_lblTitle);
			this.Controls.Add(this.m_lblProgressTitle);
			this.DockPadding.Left = 11;
			this.DockPadding.Right = 11;
			this.Name = "SyncronizeExecute";
			this.Size = new System.Drawing.Size(528, 256);
			((System.ComponentModel.ISupportInitialize)(this.m_progress.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Designer generated code

		#region Private Properties

		/// <summary>
		/// Returns null if the host form is not a SyncronizeWizard; every caller dereferences it
		/// without checking.
		/// </summary>
		private SyncronizeWizard wizard
		{
			get
			{
				return WizardForm as SyncronizeWizard;
			}
		}

		/// <summary>
		/// The getter is true from the moment the setter creates the thread until executeStop
		/// clears it. Both branches raise OnChanged so the wizard re-evaluates IsValid.
		/// </summary>
		private bool inProgress
		{
			get
			{
				return m_thread != null;
			}
			set
			{
				if(value)
				{
					// Show progress bar
					m_canceled = false;
					m_index = -1;
					m_stepInfo = string.Empty;
					m_stepObject = null;
					// Init progress bar
					this.m_progress.Properties.Minimum = 0;
					this.m_progress.Position = 0;
					// With Step set to 1 and Maximum equal to the object count, each endStep
					// advances one unit; for example, 4 objects fill the bar after 4 steps.
					this.m_progress.Properties.Maximum = this.wizard.Params.SyncObjects.Count;
					this.m_progress.Visible = true;
					this.m_progress.BringToFront();
					// Start execution thread
					m_thread = new Thread(new ThreadStart(this.executeScript));
					wizard.LockSelectedControl();
				}
				else
				{
					// Hide progress bar
					m_index = -1;
					m_stepInfo = string.Empty;
					m_stepObject = null;
					m_thread = null;
					this.m_progress.Visible = false;
					this.m_lblProgress.Text = string.Empty;
					this.wizard.UnlockSelectedControl();
					this.wizard.SelectStep("Finish");
				}
                OnChanged(new WizardControlEventArgs(this));
			}
		}

		#endregion Private Properties

		#region Overrides WizardControl

		public override void OnFirstSelect()
		{
			TopBanner = this.wizard.TopBannerList.Images[5];
		}

		public override void OnSelected(WizardControlEventArgs e)
		{
			// Posting instead of starting the thread directly lets selection finish and the page
			// repaint before work begins.
			this.inProgress = true;
			this.wizard.Refresh();

			BaseForm.PostMessage(Handle, WM_START_EXECUTION, 0, 0);
		}

		public override bool IsValid(ValidationMode mode)
		{
			// While a run is active, IsValid returns false, which blocks navigation.
			if(wizard.Params == null)
			{
				return true;
			}
			else if(inProgress)
				return false;
			return true;
		}

		protected override void WndProc(ref Message m)
		{
			if(m.Msg == WM_START_EXECUTION)
			{
				// Starts the thread that inProgress created; if none exists, the message is
				// dropped.
				if(m_thread != null)
					m_thread.Start();
			}
			else
				base.WndProc (ref m);
		}

		#endregion Overrides WizardControl

		#region Syncrhonize results

		/// <summary>
		/// Worker thread body. The nested finally blocks ensure finishing and refresh run even if
		/// executeObjects throws, and disconnect runs whenever connect succeeded. Any exception
		/// that escapes marks the whole run as Error.
		/// </summary>
		private void executeScript()
		{
			// reset
			this.m_canceled = false;

			// Check for error
			bool problemFound = false;
			string problemMessage = string.Empty;

			// Start connection
			System.DateTime started = System.DateTime.Now;
			writeMessage(SyncLog.GetMessageStart(started, "From: " + wizard.Params.BackServer.ServerName + System.Environment.NewLine + "To: " + wizard.Params.SyncServer.ServerName));

			// Progress means no outcome yet: it becomes Success below unless an error, a warning
			// or a cancellation changed it first.
			wizard.Params.SyncResult = SyncResult.Progress;

			// Invoke is synchronous, so the Cancel handler is attached before the connection is
			// made.
			this.Invoke(new ThreadStart(this.executeStart));
			try
			{
				// Connect
				this.executeConnect();

				try
				{
					// Local execution loop
					if(!m_canceled)
					{
						try
						{
							// Execute
							this.executeObjects();
						}
						finally
						{
							// Run finish step always, even in case of unexpected error
							this.Invoke(new ThreadStart(this.executeFinishing));
							// Refresh objects in Consolidate engine
							this.executeRefresh();
						}
					}
				}
				finally
				{
					this.executeDisconnect();
				}
			}
			catch(Exception exc)
			{
				wizard.Params.SyncResult = SyncResult.Error;
				problemFound = true;
				problemMessage = exc.Message;
			}

			// End connection
			if(problemFound)
			{
				// A cancellation lowers only a still-Progress result to Warning; an Error or
				// Warning reported by the scripts is kept.
				writeMessage(SyncLog.GetMessageStop(System.DateTime.Now, problemMessage));
			}
			else if(m_canceled)
			{
				writeMessage(SyncLog.GetMessageStop(System.DateTime.Now, Settings.GetResString("SynchronizeExecuteCanceled")));
				if(wizard.Params.SyncResult == SyncResult.Progress)
					wizard.Params.SyncResult = SyncResult.Warning;
			}
			else
			{
				writeMessage(SyncLog.GetMessageStop(System.DateTime.Now, string.Empty));
			}

			if(wizard.Params.SyncResult == SyncResult.Progress)
			{
				wizard.Params.SyncResult = SyncResult.Success;
			}

			// Results screen info
			wizard.Params.Executed = true;

			// executeStop clears the thread and jumps to Finish on the UI thread.
			this.Invoke(new ThreadStart(this.executeStop));

		}

		#endregion Synchronize results

		#region Execute Steps

		// Connection to server
		private void executeConnect()
		{
			setStepInfo(string.Format(m_infoConnect, wizard.Params.SyncServer.ToString()));
			wizard.Params.SyncServer.Connect(wizard.Params.SyncServer.ConnectionString);
		}

		// Execute SQL scripts
		private void executeObjects()
		{
			// InfoMessage only for duration of execution
            wizard.Params.SyncServer.Connection.InfoMessage+= new SqlInfoMessageEventHandler(this.executeInfoMessage);
			try
			{
				// A single command is reused for every batch; executeCommand only replaces its
				// CommandText.
				SqlCommand cmd = wizard.Params.SyncServer.Connection.CreateCommand();
				// Get Start Script
				this.executeCommands(cmd, SyncManager.GetStartScript(wizard.Params.SyncOptions));
				// Execute selected objects
				foreach(SyncronizeObject syncObject in wizard.Params.SyncObjects) 
				{
					// Setting this before the script runs makes log messages and results from the
					// batches attach to this object.
					m_stepObject = syncObject;
					// Blocks here while the cancel question is open, so no new object starts until
					// the user answers; the second wait does the same before endStep.
					m_running.WaitOne();
					this.Invoke(new ThreadStart(this.beginStep));
					this.executeCommands(cmd, syncObject.SyncScriptExec);
					// The object is added whether or not its batches reported errors.
					wizard.Params.BackObjects.Add(syncObject);
					// Write to log file right after object is processed
					m_running.WaitOne();
					this.Invoke(new ThreadStart(this.endStep));
					// The summary is built before m_stepObject is cleared, so it is written to
					// Params.Messages rather than the object's own log. After it is written, a
					// cancel request ends the loop, but the stop script still runs.
					string msg = SyncLog.GetMessageExec(m_stepObject.SyncType, m_stepObject.SyncResult, m_stepObject.SyncObject, m_stepObject.SyncLog.Trim());
					m_stepObject = null;
					writeMessage(msg);
					// If canceled return
					if(m_canceled)
						break;
				}
				// Get Stop Script 
				this.executeCommands(cmd, SyncManager.GetStopScript(wizard.Params.SyncOptions));

			}
			finally
			{
                // Removed here so server messages outside this phase, such as during refresh, are
                // not logged.
                wizard.Params.SyncServer.Connection.InfoMessage -= new SqlInfoMessageEventHandler(this.executeInfoMessage);
			}
		}
		
		// Refresh related objects
		private void executeRefresh()
		{
			// The connection may already be closed, for example after executeCommand rethrew on a
			// lost connection.
			if(wizard.Params.SyncServer.Connection.State != ConnectionState.Open)
				return;

			// Build syncronized object list
			ArrayList syncObjects = new ArrayList();
			// Add syncronized objects
			foreach(SyncronizeObject syncObject in wizard.Params.SyncObjects)
			{
				// Every object that reached executeCommands was set to Progress or later, so it is
				// included; objects still marked Preview are left out.
				if(syncObject.SyncResult != SyncResult.Preview)
				{
					IBrowsableObject target = syncObject.SyncObject.MasterObject;
					if(target != null)
					{
						// Direction FirstToSecond refreshes the second object of each compared pair, any other
						// value refreshes the first.
						if(wizard.Params.Direction == SyncDirection.FirstToSecond)
						{
							target = (target as ConsolidateObject).SecondObject;
						}
						else
						{
							target = (target as ConsolidateObject).FirstObject;
						}
						// Contains keeps each target once when several objects share the same
						// master.
						if(target != null && !syncObjects.Contains(target))
							syncObjects.Add(target);
					}
				}
			}
			// Add related objects
			int count = syncObjects.Count;
			// The count is captured first, so related objects appended during the loop are not
			// expanded themselves; only one level of relations is added.
			for(int i=0; i<count; i++)
			{
				IBrowsableObject[] related
					= wizard.Params.SyncServer.GetRelatedObjects(syncObjects[i] as IBrowsableObject);
				for(int j=0; j<related.Length; j++)
				{
					if(!syncObjects.Contains(related[j]))
					{
						syncObjects.Add(related[j]);
					}
				}
			}
			// Refresh only those exists on server
			foreach(IBrowsableObject syncObject in syncObjects)
			{
				setStepInfo(string.Format(m_infoRefresh, syncObject.Caption));
				// A failure to refresh one object is ignored, so it neither stops the others nor
				// changes the run result.
				try
				{
					syncObject.Refresh();
				}
				catch
				{
				}
			}
		}

		// Disconnect from server
		private void executeDisconnect()
		{
			setStepInfo(string.Format(m_infoDisconnect, wizard.Params.SyncServer.ToString()));
			wizard.Params.SyncServer.Disconnect();
		}

		#endregion Execute steps

		#region Execute Helpers

		// Execute command
		private void executeCommands(SqlCommand command, string commandText)
		{
			if(m_stepObject != null)
			{
				m_stepObject.SyncResult = SyncResult.Progress;
			}

			// Make sure that all new line chars are LF only
			commandText = commandText.Replace("\r", "");
			// Split scripts to separate commands
			string[] commands = commandText.Split(Convert.ToChar(10));
			// Contains SQL
			string commandSQL = string.Empty;
			foreach(string commandRow in commands)
			{
				// GO command
				if(commandRow.Trim().ToUpper() == "GO")
				{
					if(commandSQL != string.Empty)
					{
						executeCommand(command, commandSQL);
					}
					// Reset SQL command text
					commandSQL = string.Empty;
				}
					// Skip empty lines
				else if(commandRow.Trim() != string.Empty)
				{
					if(commandSQL != string.Empty)
					{
						commandSQL += System.Environment.NewLine;
					}
					commandSQL += commandRow;
				}
			}
			// End of stream
			if(commandSQL != string.Empty)
			{
				executeCommand(command, commandSQL);
			}
			// Only Progress becomes Success; Error or Warning set during the batches is kept.
			if(m_stepObject != null && m_stepObject.SyncResult == SyncResult.Progress)
			{
				m_stepObject.SyncResult = SyncResult.Success;
			}
		}

		// Execute single T-SQL command
		private void executeCommand(SqlCommand command, string commandText)
		{
			// On failure, the error is logged and the run (and current object, if any) is marked
			// Error. Execution continues with the next batch while the connection stays open;
			// otherwise the exception is rethrown to executeScript.
			commandText = commandText.Trim();
			try
			{
				if(commandText != string.Empty)
				{
					command.CommandText = commandText;
					command.ExecuteNonQuery();
				}
			}
			catch(Exception exc)
			{
				if(exc is SqlException)
				{
					writeMessage((exc as SqlException).Errors);
				}
				else 
				{
					writeMessage(exc.Message);
				}
				wizard.Params.SyncResult = SyncResult.Error;
				if(m_stepObject != null)
				{
					m_stepObject.SyncResult = SyncResult.Error;
				}
				// If connection open, then continue, else cancel execution
				if(command.Connection.State != System.Data.ConnectionState.Open)
					throw;
			}

		}

		// START
		private void executeStart()
		{
			// Runs on the UI thread via Invoke.
			m_canCancel = true;
			m_canceled = false;
			wizard.Canceling += new WizardControlEventHandler(this.wizard_Canceling);

			wizard.SetButtonEnabled(WizardButtonType.Cancel, true);
		}

		// END
		private void executeFinishing()
		{
			// The handler stays attached, so Cancel clicks are still swallowed until executeStop.
			m_canCancel = false;

			wizard.SetButtonEnabled(WizardButtonType.Cancel, false);
		}

		// STOP
		private void executeStop()
		{
			// This navigates to Finish before the Cancel handler is detached.
			this.inProgress = false;

			wizard.Canceling -= new WizardControlEventHandler(this.wizard_Canceling);

			wizard.SetButtonEnabled(WizardButtonType.Cancel, false);
		}

		// BEGIN STEP
		private void beginStep()
		{
			m_index++;
			// For example, the third of five objects is shown with the values 3 and 5.
			setStepInfo(string.Format(m_infoStep, 
				(wizard.Params.SyncObjects[m_index] as SyncronizeObject).SyncObject.MasterObject.Caption , 
				(wizard.Params.SyncObjects[m_index] as SyncronizeObject).SyncObject.Caption, 
				m_index+1, wizard.Params.SyncObjects.Count));
		}

		// END STEP
		private void endStep()
		{
			this.m_progress.PerformStep();
			this.m_progress.Refresh();
		}

		// Set info
		private void setStepInfo(string info)
		{
			// Comparing first avoids an Invoke when the text is unchanged; m_stepInfo is written
			// on the calling thread and read by the overload on the UI thread.
			if(m_stepInfo != info)
			{
				m_stepInfo = info;
				if(this.m_lblProgress.InvokeRequired)
				{
					this.Invoke(new ThreadStart(setStepInfo));
				}
				else
				{
					setStepInfo();
				}
			}
		}
		
		// Set info
		private void setStepInfo()
		{
			if(m_lblProgress.Text != m_stepInfo)
			{
				m_lblProgress.Text = m_stepInfo;
				m_lblProgress.Refresh();
			}
		}

		// Write message
		private void writeMessage(string message)
		{
			// Step messages go to the current object's log; all others go to the shared Messages
			// buffer.
			if(m_stepObject != null)
			{
				m_stepObject.SyncLog += message + System.Environment.NewLine;
			}
			else
			{
				wizard.Params.Messages.Append(message + System.Environment.NewLine);
			}
		}

		// Write server messages
		private void writeMessage(SqlErrorCollection errors)
		{
			// Informational entries (class 0) are logged first and errors after them, so the log
			// order can differ from the server's order.
			foreach(SqlError sqlError in errors)
			{
				if(sqlError.Class == 0)
				{
					writeMessage(sqlError.Message);
				}
			}
			foreach(SqlError sqlError in errors)
			{
				if(sqlError.Class > 0)
				{
					writeMessage(sqlError.Message);
				}
			}
		}

		#endregion Execute Helpers

		#region Events handlers

		// Server Messages
		private void executeInfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
		{
			writeMessage(e.Errors);
			// The text check is case-insensitive and covers the whole message. A warning marks the
			// current object and lowers the overall result unless it is already Error.
			if(e.Message.ToLower().IndexOf("warning") >= 0)
			{
				if(m_stepObject != null)
				{
					m_stepObject.SyncResult = SyncResult.Warning;
				}
				if(wizard.Params.SyncResult != SyncResult.Error)
				{
					wizard.Params.SyncResult = SyncResult.Warning;
				}
			}
		}

		// Cancel
		private void wizard_Canceling(object sender, WizardControlEventArgs e)
		{
			// The wizard's own cancel is always suppressed while this handler is attached; a Yes
			// answer only sets m_canceled for the worker.
			e.Cancel = true;
			if(m_thread == null)
				return;
			if(!m_canCancel)
				return;
			// Pause execution at the worker's next step
			m_running.Reset();
			if(MessageBox.Show(wizard,
				Settings.GetResString("SynchronizeExecuteCancelQuery"), 
				Settings.AppName, 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question) == DialogResult.Yes)
			{
				m_canceled = true;
			}
			// resume execution
			m_running.Set();
		}

		#endregion Events
	}
}

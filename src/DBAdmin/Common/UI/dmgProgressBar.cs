/*
 * Modal progress dialog that runs a caller's delegate on a worker thread and shows its steps.
 * ExecuteProgress stores the delegate and data, then calls ShowDialog, and the first Activated
 * event starts the thread. The delegate calls BeginStep and EndStep, which marshal label, image
 * and progress bar updates to the UI thread through Invoke. When the delegate returns or throws,
 * the worker invokes threadStop, which clears m_thread and closes the dialog, and ExecuteProgress
 * then rethrows any exception captured on the worker. m_running gates step updates while the
 * cancel question is shown, and lock(this) serialises OnClosing with threadStop.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.DBAdmin.Common.Repository;
using Quest.DBAdmin.Common.UI.Interfaces;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
	/// Summary description for Progressbar.
	/// </summary>
	public class dmgProgressBar : System.Windows.Forms.Form, IProgressAdapter
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Non-null while the worker runs; OnClosing uses it to refuse closing.
		/// </summary>
		private System.Threading.Thread m_thread = null;
		private ExecuteWithProgressDelegate m_executor = null;
		/// <summary>
		/// Only a flag: the delegate has to poll Canceled itself.
		/// </summary>
		private bool m_isCanceled = false;
		private bool m_abortOnCancel = false;
		private object m_data = null;
		/// <summary>
		/// Set on the worker thread and read on the UI thread after ShowDialog returns.
		/// </summary>
		private Exception m_exception = null;
		private System.Windows.Forms.Timer m_timer;
		private System.Windows.Forms.PictureBox m_pictureBox;
		public ProgressControl progressCtrl;
		private string m_stepName = string.Empty;
		private System.Drawing.Image m_stepImage = null;
		/// <summary>
		/// Starts signalled, so step calls pass through; OnClosing resets it to hold the worker at
		/// its next BeginStep or EndStep.
		/// </summary>
		private System.Threading.ManualResetEvent m_running = new System.Threading.ManualResetEvent(true);

		public dmgProgressBar()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Switches to a determinate bar and makes Escape press the cancel button.
			this.MyInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_timer = new System.Windows.Forms.Timer(this.components);
			this.progressCtrl = new ProgressControl();
			this.SuspendLayout();
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.Location = new System.Drawing.Point(24, 16);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(16, 16);
			this.m_pictureBox.TabIndex = 2;
			this.m_pictureBox.TabStop = false;
			// 
			// m_timer
			// 
			this.m_timer.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// progressCtrl
			// 
			this.progressCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressCtrl.IsDetermined = false;
			this.progressCtrl.Location = new System.Drawing.Point(0, 0);
			this.progressCtrl.Name = "progressCtrl";
			this.progressCtrl.Size = new System.Drawing.Size(386, 90);
			this.progressCtrl.TabIndex = 4;
			// 
			// dmgProgressBar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 90);
			this.Controls.Add(this.progressCtrl);
			this.Controls.Add(this.m_pictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dmgProgressBar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Progressbar";
			this.Activated += new System.EventHandler(this.Progressbar_Activated);
			this.ResumeLayout(false);

		}

		private void MyInitializeComponent()
		{
			this.progressCtrl.IsDetermined = true;
			this.progressCtrl.label_message.Text = "Prepare to load";
			this.progressCtrl.pictureBox_logo.Image = null;
			this.CancelButton = this.progressCtrl.btn_cancel;
		}
		#endregion

		#region private Events
		//--------------------------------
		//				EVENTS
		//--------------------------------
		private void Progressbar_Activated(object sender, System.EventArgs e)
		{
			// Unsubscribes so the worker starts only once, even if the dialog is activated again.
			this.Activated -= new System.EventHandler(this.Progressbar_Activated);
			Exec();
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			lock(this)
			{
				// While the worker runs, closing is always refused; the dialog closes only through
				// threadStop once m_thread is null. The worker pauses at its next step update while
				// the question is shown. Yes sets Canceled for the delegate to poll, and aborts the thread only
				// when AbortOnCancel is set.
				if (m_thread != null)
				{
					if (!m_isCanceled)
					{
						// The worker may finish while the question is shown, and threadStop then
						// clears m_thread.
						System.Threading.Thread thread = m_thread;
						m_running.Reset();
						DialogResult res = MessageBox.Show(this, "Are you sure, you want to cancel?", "Cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (res == DialogResult.Yes)
						{
							m_isCanceled = true;
							m_running.Set();
							this.BeginStep("Canceling...", null);
							if (m_abortOnCancel)
								thread.Abort();
						}
						else
							m_running.Set();
					}
					e.Cancel = true;
				}
			}
			base.OnClosing (e);
		}
		private void threadExec()
		{
			try
			{
				// With no delegate, the thread ends at once and the dialog closes.
				if (m_executor != null)
					m_executor(this, m_data);
			}
			catch (System.Threading.ThreadInterruptedException)
			{
				m_exception = new Exception("Process terminated by user.");
			}
			catch (System.Threading.ThreadAbortException)
			{
				m_exception = new Exception("Process terminated by user.");
			}
			catch(Exception ex)
			{
				m_exception = ex;
			}
			catch
			{
				m_exception = new Exception("Process terminated by user.");
			}
			finally
			{
				// In finally, so the dialog closes on every outcome. Invoke blocks the worker
				// until threadStop has run on the UI thread.
				this.Invoke(new System.Threading.ThreadStart(threadStop), null);
			}
		}
		private void threadStop()
		{
			lock(this)
			{
				m_thread = null;
				// Close re-enters OnClosing on the same thread. The lock is reentrant there, and
				// with m_thread null the close goes through.
				this.Close();
			}
		}
		private void Exec()
		{
			m_thread = new System.Threading.Thread(new System.Threading.ThreadStart(this.threadExec));
			m_thread.Start();
		}
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			m_timer.Stop();
		}
		
		#endregion

		#region IProgressAdapter memebers

		public bool Canceled
		{
			get {return m_isCanceled; }
			set {m_isCanceled = value; }
		}

		public bool AbortOnCancel
		{
			get 
			{ 
				return m_abortOnCancel; 
			}
			set 
			{ 
				m_abortOnCancel = value;
			}
		}

		public void Initialize(int stepCount, string caption)
		{
			m_exception = null;
			this.Text = caption;
			// An indeterminate bar keeps only the caption.
			if (this.IsDetermined)
			{
				progressCtrl.ProgressDeterm.Properties.Step = 1;
				progressCtrl.ProgressDeterm.Properties.Minimum = 0;
				// With Step 1, Maximum equals stepCount; for example, 5 gives a range of 0 to 5,
				// filled after five EndStep calls.
				progressCtrl.ProgressDeterm.Properties.Maximum = progressCtrl.ProgressDeterm.Properties.Step * stepCount ;
				progressCtrl.ProgressDeterm.Position = 0;
			}
		}

		public void ExecuteProgress(ExecuteWithProgressDelegate executor, object data)
		{
			m_executor = executor;
			m_exception = null;
			m_data = data;
			m_isCanceled = false;
			// Blocks until threadStop closes the dialog.
			this.ShowDialog();
			m_data = null;
			m_executor = null;
			if (m_exception != null)
				throw(m_exception);
		}

		public void BeginStep(string StepName, System.Drawing.Image StepImage)
		{
			// An empty name or a null image keeps the previous value, so a step can change only
			// the label or only the image.
			if(StepName != string.Empty)
				m_stepName = StepName;
			if(StepImage != null)
				m_stepImage = StepImage;
			// While the cancel question is open the worker waits here, before Invoke, instead of
			// updating the dialog behind the message box.
			m_running.WaitOne();
			this.Invoke(new System.Threading.ThreadStart(beginStep), null);
		}

		public void EndStep(bool stepOk)
		{
			m_running.WaitOne();
			this.Invoke(new System.Threading.ThreadStart(endStep), null);
		}

		public bool IsDetermined
		{
			get { return progressCtrl.IsDetermined; }
			set { progressCtrl.IsDetermined = value; }
		}
		#endregion
		
		private void beginStep()
		{
			progressCtrl.label_message.Text = m_stepName;
			progressCtrl.pictureBox_logo.Image = m_stepImage;
		}

		private void endStep()
		{
			progressCtrl.ProgressDeterm.PerformStep();
		}
	}
}

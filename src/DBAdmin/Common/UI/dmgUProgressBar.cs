/*
 * Progress window with an indeterminate progress control that can run its own modal message loop
 * on a separate thread. ShowInOtherThread starts a thread that calls ShowDialog, and OnLoad
 * signals m_loaded once the form is up. CloseThread waits for that signal, marshals Close to the
 * form's thread and joins it. CloseThread must come after ShowInOtherThread: without it the event
 * is never set and the wait blocks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.DBAdmin.Common.UI.Interfaces;
using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{
    /// <summary>
    /// Summary description for dmgUProgressBar.
    /// </summary>
    public class dmgUProgressBar : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Variable and property declaration section
        /// <summary>
        /// Thread that owns the form's message loop while it is shown through ShowInOtherThread.
        /// </summary>
        private System.Threading.Thread m_tread = null;
        /// <summary>
        /// Manual-reset and unsignaled at first; OnLoad sets it, and nothing resets it.
        /// </summary>
        private System.Threading.ManualResetEvent m_loaded = new System.Threading.ManualResetEvent(false);

        protected ExecuteWithProgressDelegate m_executor = null;
        protected bool m_isCanceled = false;
        protected object m_data = null;
        protected Exception m_exception = null;

        protected System.Windows.Forms.PictureBox m_pictureBox;

        public ProgressControl progressCtrl;


        #endregion

        #region Constructor and destructor
        public dmgUProgressBar()
        {

            InitializeComponent();
            MyInitializeComponent();
        }
        public void ShowInOtherThread()
        {
            // A new thread is a foreground thread by default, so it keeps the process alive until
            // the dialog closes.
            m_tread = new System.Threading.Thread(new System.Threading.ThreadStart(ShowProressBar));
            m_tread.Start();
        }
        public void CloseThread()
        {
            // Waiting for the load means the window handle exists before Invoke, which needs one
            // to marshal the call.
            m_loaded.WaitOne();
            // Close must run on the thread that owns the form; once it runs, ShowDialog returns
            // and that thread ends.
            Invoke(new MethodInvoker(Close));
            // Blocks until the dialog thread has finished.
            m_tread.Join();
        }
        private void ShowProressBar()
        {
            ShowDialog();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Signaled after the base load handlers have run.
            m_loaded.Set();
        }
        #endregion
        #region Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.progressCtrl = new Quest.DBAdmin.Common.Repository.ProgressControl();
            this.SuspendLayout();
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.Location = new System.Drawing.Point(29, 18);
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.Size = new System.Drawing.Size(19, 19);
            this.m_pictureBox.TabIndex = 2;
            this.m_pictureBox.TabStop = false;
            // 
            // progressCtrl
            // 
            this.progressCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressCtrl.IsDetermined = false;
            this.progressCtrl.Location = new System.Drawing.Point(0, 0);
            this.progressCtrl.Name = "progressCtrl";
            this.progressCtrl.Size = new System.Drawing.Size(463, 83);
            this.progressCtrl.TabIndex = 4;
            // 
            // dmgUProgressBar
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(463, 83);
            this.ControlBox = false;
            this.Controls.Add(this.progressCtrl);
            this.Controls.Add(this.m_pictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "dmgUProgressBar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progressbar";
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Repeats the designer setting after InitializeComponent, so the control stays
        /// indeterminate even if the designer value changes.
        /// </summary>
        private void MyInitializeComponent()
        {
            progressCtrl.IsDetermined = false;
        }
    }
}

/*
 * Hosts one docked compare control as the application's main window and provides the program entry
 * point. Main checks the licence, runs the form, and logs startup, exit and any exception. When
 * the window first becomes visible, it posts itself a private message. WndProc handles that
 * message by opening the project named on the command line or by creating a new one, so that work
 * starts only once the window is showing. ThemeHelper notifications switch the look-and-feel
 * between the XP and 3D styles.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.DBAdmin.Common.Repository;
using Quest.DBAdmin.Common.Sys;

namespace Quest.Compare.Server.MSSQL
{
	public class MainForm : BaseForm
	{
		private Quest.Compare.Server.MSSQL.UI.ServersCompareControl m_serversCompareControl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the caption set in InitializeComponent with the configured application
			// name.
			this.Text = Settings.AppName;

			if (!DesignMode)
				MyInitialize();
		}

		private void MyInitialize()
		{
			// Applies the style for the current theme now; the ThemeChanged subscription below
			// reapplies it on each later change.
			SetApplicationStyle();
			ThemeHelper.Instance.ThemeChanged += new ThemeHandler(this.Instance_ThemeChanged);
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.m_serversCompareControl = new Quest.Compare.Server.MSSQL.UI.ServersCompareControl();
            this.SuspendLayout();
            // 
            // m_serversCompareControl
            // 
            this.m_serversCompareControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_serversCompareControl.Location = new System.Drawing.Point(0, 0);
            this.m_serversCompareControl.Name = "m_serversCompareControl";
            this.m_serversCompareControl.ShowMainMenu = true;
            this.m_serversCompareControl.ShowStatusBar = true;
            this.m_serversCompareControl.ShowToolbars = true;
            this.m_serversCompareControl.Size = new System.Drawing.Size(646, 429);
            this.m_serversCompareControl.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(646, 429);
            this.Controls.Add(this.m_serversCompareControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Server Compare for MS SQL Servers Family";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
            this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main(string[] args) 
		{
			Settings.Logger.Write("Load App", SeverityLevels.Information);
			try 
			{
				Application.EnableVisualStyles();
				// The program runs only behind a valid licence; otherwise it ends here.
				if (UI.Licence.LicenseChecker.LicenceCheckingStatic(Settings.ProductNumber, true, true, Settings.PluginName, UI.Licence.LicenseChecker.Product.Server))
					Application.Run(new MainForm());
				else
					Settings.Logger.Write("Licence check failed", SeverityLevels.Error);
			}
			catch (Exception ex) 
			{
				// Any exception from the licence check or from the message loop ends up here: the
				// user sees only a generic message, and the detail goes to the log.
				MessageBox.Show("Application error occurred.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Settings.Logger.Write(ex.Message, SeverityLevels.Error);
			}
			// Written on both paths, after a normal exit or after an error.
			Settings.Logger.Write("Exit App", SeverityLevels.Information);
		}
	
		#region private
		private void MainForm_VisibleChanged(object sender, System.EventArgs e)
		{
			// Unsubscribes first, so the startup message is posted only on the first visibility
			// change.
			VisibleChanged -= new System.EventHandler(this.MainForm_VisibleChanged);
			// Posting queues Start behind the messages already pending for the showing window,
			// rather than running it inside this handler. The value must match WM_STARTUP in
			// WndProc.
			PostMessage(Handle, 0x8001, 0, 0);
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			const long WM_STARTUP = 0x8001;

			// Returns without calling base.WndProc or ThemeHelper, so this message is consumed
			// here.
			if (m.Msg == WM_STARTUP)
			{
				this.Start();
				return;
			}
			base.WndProc (ref m);
			// Every other message also goes to the theme helper, after the default handling.
			ThemeHelper.Instance.WndProc(ref m);

		}

		private void Start()
		{
			string[] args = Environment.GetCommandLineArgs();
			// args[0] is the executable path, so args[1] is the first user argument, which is
			// treated as a project file to open; any further arguments are ignored.
			if (args.Length > 1)
			{
				m_serversCompareControl.OpenProject(args[1]);
			}
			else
			{
				m_serversCompareControl.NewProject();
			}
		}

        private void Instance_ThemeChanged(object sender, ThemeEventArgs e)
		{
			SetApplicationStyle();
		}

		private void SetApplicationStyle()
		{
			if (ThemeHelper.IsThemeActive)
			{
				LookAndFeelEx.Style = LookAndFeelExStyle.XP;
			}
			else
			{
				LookAndFeelEx.Style = LookAndFeelExStyle.Style3D;
			}
		}
		#endregion


	}
}

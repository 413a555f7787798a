/*
 * Final wizard page that summarizes a synchronization run. On first selection it reads the host
 * wizard's Params: for an executed run it counts processed, failed and warned objects and picks a
 * result message, otherwise it shows the collected messages. It then makes sure sync history
 * exists and points three links at the sync script, the rollback script and the log. Script links
 * open their file in Notepad, while the log link switches the wizard to the step keyed "Log".
 * FixFinishStep is called at the end even when filling the page fails.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL.SyncManager;
#endregion

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	public class SyncronizeFinish : WizardControl
	{
		#region Fields 

		private System.Windows.Forms.Panel m_pnlMessage;
		private System.Windows.Forms.Label m_lblBannerCaption;
		private System.Windows.Forms.PictureBox m_picImage;
		private System.Windows.Forms.Panel m_pnlResults;
		private System.Windows.Forms.Label m_lblResults;
		private System.Windows.Forms.Label m_lblErrors;
		private System.Windows.Forms.Label m_lblWarnings;
		private System.Windows.Forms.Label m_lblTotal;
		private System.Windows.Forms.Label m_lblInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.LinkLabel m_lnkSyncScript;
		private System.Windows.Forms.LinkLabel m_lnkBackScript;
		private System.Windows.Forms.LinkLabel m_lnkSyncLog;
		private System.Windows.Forms.ToolTip m_toolTip;
		private System.Windows.Forms.Panel m_pnlScripts;
		private System.Windows.Forms.Panel pnlTop;

		#endregion Fields 

		#region Constructors (1) 

		public SyncronizeFinish() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// StepName will be used later as StepKey for IWizardHost.SelectStep(StepKey)
			base.StepName = "Finish";
			
			// Captions will be used at every step to show step number and description.
			base.Caption = Settings.GetResString("SynchronizeFinishCaption");
			// Caption banner- red caption before working area (grey wide controls area).
			base.BannerCaption = Settings.GetResString("SynchronizeFinishBannerCaption");
			// Description under banner.
			base.BannerText = Settings.GetResString("SynchronizeFinishBannerText");
			// The help file page name which will be open for this step
			// when user push the Help button on the Wizard bar.
			base.HelpPageName = @"/Server_Compare/Completing_the_Synchronization.htm";
			// The page shows its caption in its own label inside pnlTop, since HasCaptionBanner
			// returns false.
			m_lblBannerCaption.Text = base.BannerCaption;

			// Replaces the SlateBlue set in InitializeComponent so label and panel share one
			// colour; it must run after InitializeComponent.
			m_lblBannerCaption.BackColor = Color.FromArgb(176, 196, 222);
			this.pnlTop.BackColor = Color.FromArgb(176, 196, 222);
		}
		#endregion Constructors 




		#region Properties (1) 

		/// <summary>
		/// Host form cast to SyncronizeWizard; it is null for any other host type, and every member
		/// access through it would then throw.
		/// </summary>
		private SyncronizeWizard wizard
		{
			get {return base.WizardForm as SyncronizeWizard;}
		}

		#endregion Properties 

		#region Methods 


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components, such as the tooltip, are released only on explicit disposal;
			// the base call then handles the control itself.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Tells the wizard base not to use its caption banner; this page supplies pnlTop instead.
		/// </summary>
		protected override bool HasCaptionBanner()
		{
			return false;
		}
		
		protected override bool IsOwnerDraw()
		{
			return true;
		}
		

		/// <summary>
		/// Runs when the page is first shown. Everything sits inside a try block, so any failure is
		/// appended to the info text instead of escaping.
		/// </summary>
		public override void OnFirstSelect()
		{
			try
			{
				if (wizard.Params.Executed)
				{
					int totalProcessed = 0;
					int totalErrors = 0;
					int totalWarnings = 0;

					// Заполнение результирующих данных для вывода
					foreach(SyncronizeObject sObj in wizard.Params.SyncObjects)
					{
						// Objects left Nonproced are skipped; any other result counts as
						// processed, and Error or Warning also raise their own total. E.g.
						// Success, Error, Nonproced, Warning give processed 3, errors 1, warnings
						// 1.
						if (sObj.SyncResult != SyncResult.Nonproced)
						{
							totalProcessed ++;

							if (sObj.SyncResult == SyncResult.Error)
							{
								totalErrors ++;
							}
							else if(sObj.SyncResult == SyncResult.Warning)
							{
								totalWarnings ++;
							}
						}
					}

					m_pnlResults.Visible = true;

					m_lblResults.Text = Settings.GetResString("SynchronizeFinishResults");
					m_lblTotal.Text = Settings.GetResString("SynchronizeFinishResultsTotal")
						+ ' ' + totalProcessed.ToString();
					m_lblErrors.Text = Settings.GetResString("SynchronizeFinishResultsErrors")
						+ @" " + totalErrors.ToString();
					m_lblWarnings.Text = Settings.GetResString("SynchronizeFinishResultsWarnings")
						+ @" " + totalWarnings.ToString();

					// Any overall result other than Success, Error or Warning blanks the info
					// text, which brings in the generic remark added below.
					if (wizard.Params.SyncResult == SyncResult.Success)
					{
						m_lblInfo.Text = Settings.GetResString("SynchronizeFinishInfoSuccess");
					}
					else if(wizard.Params.SyncResult == SyncResult.Error)
					{
						m_lblInfo.Text = Settings.GetResString("SynchronizeFinishInfoErrors");
					}
					else if(wizard.Params.SyncResult == SyncResult.Warning)
					{
						m_lblInfo.Text = Settings.GetResString("SynchronizeFinishInfoWarnings");
					}
					else
					{
						m_lblInfo.Text = string.Empty;
					}
				}
				else
				{
					// For a run that was not executed, only the heading and the collected messages
					// are shown, and the count labels are hidden.
					m_pnlResults.Visible = true;
					m_lblResults.Text = "The sync script is opened with Toad.";
					m_lblTotal.Visible = false;
					m_lblErrors.Visible = false;
					m_lblWarnings.Visible = false;
					m_lblInfo.Text = "\n" + wizard.Params.Messages.ToString().Trim() ;
				}

				// Adds the generic remark only when nothing was set above. The not-executed branch
				// always starts with a newline, so it never reaches here empty.
				if (m_lblInfo.Text == string.Empty)
				{
					// Дополнительные замечания
					m_lblInfo.Text += '\n' + Settings.GetResString("SynchronizeFinishInfo");
				}

				#region Пути для файлов синхронизации
				
				// An inner try means a failure while writing history or filling links only
				// disables the links and keeps the results text.
				try
				{
					// Writes history on demand so SyncHistory holds the file names the links use.
					// If it is still null, the next access throws into the catch below.
					if (wizard.Params.SyncHistory == null)
					{
						wizard.Params.WriteHistory();
					}
					
					// Заполняю ссылки
					m_lnkSyncScript.Links[0].LinkData = wizard.Params.SyncHistory.SyncFileName;
					m_lnkBackScript.Links[0].LinkData = wizard.Params.SyncHistory.BackFileName;
					// The log link carries a file name only for an executed run; otherwise it gets
					// an empty string and is hidden on the next lines.
					m_lnkSyncLog.Links[0].LinkData = (wizard.Params.Executed ? wizard.Params.SyncHistory.LogFileName : string.Empty);

					// Разрешаю ссылки
					m_lnkSyncScript.Enabled = true;
					m_lnkBackScript.Enabled = true;
					// The log link is visible only when the run was executed.
					m_lnkSyncLog.Visible = wizard.Params.Executed;

					// Заполняю подсказки ссылок
					m_toolTip.SetToolTip(m_lnkSyncScript, wizard.Params.SyncHistory.SyncFileName);
					m_toolTip.SetToolTip(m_lnkBackScript, wizard.Params.SyncHistory.BackFileName);
					m_toolTip.SetToolTip(m_lnkSyncLog, (wizard.Params.Executed ? wizard.Params.SyncHistory.LogFileName : string.Empty));
				}
				catch (Exception ex)
				{
					// Keeps the results text and appends the failure after it.
					m_lblInfo.Text += "\n\nError save files: \n" + ex.Message;

					// Запрещаю ссылки
					m_lnkSyncScript.Enabled = false;
					m_lnkBackScript.Enabled = false;
					m_lnkSyncLog.Enabled = false;
				}
				
				#endregion
			}
			catch(Exception ex)
			{
				// Appended after any text already set, so partial results stay visible.
				m_lblInfo.Text += "\n\n" + ex.Message;
			}

			// Sits outside both try blocks, so it runs even when filling the page failed.
			wizard.FixFinishStep();
		}

		public override void OnSelected(WizardControlEventArgs e)
		{
			// Resets the Back button text each time the page is shown, then repaints the host.
			wizard.SetButtonText(WizardButtonType.Back, "< &Back ");
			wizard.Refresh();
		}

		private void linkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Marked visited before opening, so the link shows as visited even if Notepad fails to
			// start.
			e.Link.Visited = true;

			try
			{
				// Shared by both script links. The stored file name is quoted so a path with
				// spaces reaches Notepad as one argument.
				System.Diagnostics.Process.Start("notepad.exe", "\"" + e.Link.LinkData.ToString() + "\"");
			}
			catch(Exception exc)
			{
				MessageBox.Show(this, exc.Message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void m_lnkSyncLog_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			e.Link.Visited = true;

			try
			{
				// This link opens no file; it switches the wizard to the step whose StepName is
				// "Log".
				wizard.SelectStep("Log");
			}
			catch(Exception exc)
			{
				MessageBox.Show(this, exc.Message, Settings.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		#endregion Methods 

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SyncronizeFinish));
			this.m_pnlMessage = new System.Windows.Forms.Panel();
			this.m_lblInfo = new System.Windows.Forms.Label();
			this.m_pnlResults = new System.Windows.Forms.Panel();
			this.m_lblWarnings = new System.Windows.Forms.Label();
			this.m_lblErrors = new System.Windows.Forms.Label();
			this.m_lblTotal = new System.Windows.Forms.Label();
			this.m_lblResults = new System.Windows.Forms.Label();
			this.m_lblBannerCaption = new System.Windows.Forms.Label();
			this.m_pnlScripts = new System.Windows.Forms.Panel();
			this.m_lnkSyncScript = new System.Windows.Forms.LinkLabel();
			this.m_lnkSyncLog = new System.Windows.Forms.LinkLabel();
			this.m_lnkBackScript = new System.Windows.Forms.LinkLabel();
			this.m_picImage = new System.Windows.Forms.PictureBox();
			this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pnlTop = new System.Windows.Forms.Panel();
			this.m_pnlMessage.SuspendLayout();
			this.m_pnlResults.SuspendLayout();
			this.m_pnlScripts.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_pnlMessage
			// 
			this.m_pnlMessage.BackColor = System.Drawing.SystemColors.Window;
			this.m_pnlMessage.Controls.Add(this.m_lblInfo);
			this.m_pnlMessage.Controls.Add(this.m_pnlResults);
			this.m_pnlMessage.Controls.Add(this.m_pnlScripts);
			this.m_pnlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_pnlMessage.DockPadding.Left = 7;
			this.m_pnlMessage.Location = new System.Drawing.Point(138, 62);
			this.m_pnlMessage.Name = "m_pnlMessage";
			this.m_pnlMessage.Size = new System.Drawing.Size(446, 290);
			this.m_pnlMessage.TabIndex = 4;
			// 
			// m_lblInfo
			// 
			this.m_lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblInfo.Location = new System.Drawing.Point(7, 104);
			this.m_lblInfo.Name = "m_lblInfo";
			this.m_lblInfo.Size = new System.Drawing.Size(439, 106);
			this.m_lblInfo.TabIndex = 6;
			this.m_lblInfo.Text = "Info";
			// 
			// m_pnlResults
			// 
			this.m_pnlResults.Controls.Add(this.m_lblWarnings);
			this.m_pnlResults.Controls.Add(this.m_lblErrors);
			this.m_pnlResults.Controls.Add(this.m_lblTotal);
			this.m_pnlResults.Controls.Add(this.m_lblResults);
			this.m_pnlResults.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_pnlResults.Location = new System.Drawing.Point(7, 0);
			this.m_pnlResults.Name = "m_pnlResults";
			this.m_pnlResults.Size = new System.Drawing.Size(439, 104);
			this.m_pnlResults.TabIndex = 1;
			this.m_pnlResults.Paint += new System.Windows.Forms.PaintEventHandler(this.m_pnlResults_Paint);
			// 
			// m_lblWarnings
			// 
			this.m_lblWarnings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblWarnings.Location = new System.Drawing.Point(33, 80);
			this.m_lblWarnings.Name = "m_lblWarnings";
			this.m_lblWarnings.Size = new System.Drawing.Size(380, 14);
			this.m_lblWarnings.TabIndex = 3;
			this.m_lblWarnings.Text = "Warnings:";
			// 
			// m_lblErrors
			// 
			this.m_lblErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblErrors.Location = new System.Drawing.Point(33, 60);
			this.m_lblErrors.Name = "m_lblErrors";
			this.m_lblErrors.Size = new System.Drawing.Size(380, 14);
			this.m_lblErrors.TabIndex = 2;
			this.m_lblErrors.Text = "Errors:";
			// 
			// m_lblTotal
			// 
			this.m_lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblTotal.Location = new System.Drawing.Point(32, 40);
			this.m_lblTotal.Name = "m_lblTotal";
			this.m_lblTotal.Size = new System.Drawing.Size(380, 14);
			this.m_lblTotal.TabIndex = 1;
			this.m_lblTotal.Text = "Processed:";
			// 
			// m_lblResults
			// 
			this.m_lblResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblResults.Location = new System.Drawing.Point(4, 16);
			this.m_lblResults.Name = "m_lblResults";
			this.m_lblResults.Size = new System.Drawing.Size(400, 19);
			this.m_lblResults.TabIndex = 0;
			this.m_lblResults.Text = "Results of synchronization:";
			// 
			// m_lblBannerCaption
			// 
			this.m_lblBannerCaption.BackColor = System.Drawing.Color.SlateBlue;
			this.m_lblBannerCaption.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblBannerCaption.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.m_lblBannerCaption.Location = new System.Drawing.Point(7, 7);
			this.m_lblBannerCaption.Name = "m_lblBannerCaption";
			this.m_lblBannerCaption.Size = new System.Drawing.Size(432, 48);
			this.m_lblBannerCaption.TabIndex = 0;
			this.m_lblBannerCaption.Text = "Completing the Synchronize Wizard.";
			// 
			// m_pnlScripts
			// 
			this.m_pnlScripts.Controls.Add(this.m_lnkSyncScript);
			this.m_pnlScripts.Controls.Add(this.m_lnkSyncLog);
			this.m_pnlScripts.Controls.Add(this.m_lnkBackScript);
			this.m_pnlScripts.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlScripts.Location = new System.Drawing.Point(7, 210);
			this.m_pnlScripts.Name = "m_pnlScripts";
			this.m_pnlScripts.Size = new System.Drawing.Size(439, 80);
			this.m_pnlScripts.TabIndex = 10;
			// 
			// m_lnkSyncScript
			// 
			this.m_lnkSyncScript.AutoSize = true;
			this.m_lnkSyncScript.Location = new System.Drawing.Point(0, 8);
			this.m_lnkSyncScript.Name = "m_lnkSyncScript";
			this.m_lnkSyncScript.Size = new System.Drawing.Size(115, 16);
			this.m_lnkSyncScript.TabIndex = 7;
			this.m_lnkSyncScript.TabStop = true;
			this.m_lnkSyncScript.Text = "Synchronization script";
			this.m_lnkSyncScript.Visible = false;
			this.m_lnkSyncScript.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClicked);
			// 
			// m_lnkSyncLog
			// 
			this.m_lnkSyncLog.AutoSize = true;
			this.m_lnkSyncLog.Location = new System.Drawing.Point(0, 56);
			this.m_lnkSyncLog.Name = "m_lnkSyncLog";
			this.m_lnkSyncLog.Size = new System.Drawing.Size(61, 16);
			this.m_lnkSyncLog.TabIndex = 9;
			this.m_lnkSyncLog.TabStop = true;
			this.m_lnkSyncLog.Text = "View report";
			this.m_lnkSyncLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_lnkSyncLog_LinkClicked);
			// 
			// m_lnkBackScript
			// 
			this.m_lnkBackScript.AutoSize = true;
			this.m_lnkBackScript.Location = new System.Drawing.Point(0, 32);
			this.m_lnkBackScript.Name = "m_lnkBackScript";
			this.m_lnkBackScript.Size = new System.Drawing.Size(78, 16);
			this.m_lnkBackScript.TabIndex = 8;
			this.m_lnkBackScript.TabStop = true;
			this.m_lnkBackScript.Text = "Rollback script";
			this.m_lnkBackScript.Visible = false;
			this.m_lnkBackScript.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClicked);
			// 
			// m_picImage
			// 
			this.m_picImage.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_picImage.Image = ((System.Drawing.Image)(resources.GetObject("m_picImage.Image")));
			this.m_picImage.Location = new System.Drawing.Point(0, 0);
			this.m_picImage.Name = "m_picImage";
			this.m_picImage.Size = new System.Drawing.Size(138, 393);
			this.m_picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.m_picImage.TabIndex = 3;
			this.m_picImage.TabStop = false;
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.Color.SlateBlue;
			this.pnlTop.Controls.Add(this.m_lblBannerCaption);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.DockPadding.All = 7;
			this.pnlTop.Location = new System.Drawing.Point(138, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(446, 62);
			this.pnlTop.TabIndex = 11;
			// 
			// SyncronizeFinish
			// 
			this.Controls.Add(this.m_pnlMessage);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.m_picImage);
			this.Name = "SyncronizeFinish";
			this.Size = new System.Drawing.Size(584, 352);
			this.m_pnlMessage.ResumeLayout(false);
			this.m_pnlResults.ResumeLayout(false);
			this.m_pnlScripts.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region Event Handlers (1) 

        // Private Methods (1) 

        private void m_pnlResults_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        #endregion Event Handlers

    }
}

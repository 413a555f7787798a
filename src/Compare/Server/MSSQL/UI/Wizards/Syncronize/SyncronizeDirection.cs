/*
 * Lets the user choose which way synchronization runs between the two compared servers. The step's
 * texts come from resource strings. On the first visit, the radio buttons and legend labels are
 * filled with the server names taken from the wizard's root objects. The choice is kept in
 * wizard.Params.Direction: entering the step copies it into the radio buttons, and leaving the
 * step copies it back. Two pictures sit at the same spot, and the one matching the clicked radio
 * button is brought to the front.
 */
using System;
using System.Windows.Forms;

using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;

using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.SyncManager;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
    public class SyncronizeDirection : WizardControl
	{
		private System.Windows.Forms.RadioButton m_btnFirstToSecond;
		private System.Windows.Forms.RadioButton m_btnSecondToFirst;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.PictureBox m_imgFirstToSecond;
		private System.Windows.Forms.PictureBox m_imgSecondToFirst;
		private System.Windows.Forms.PictureBox m_pictureBoxGreen;
		private System.Windows.Forms.PictureBox m_pictureBoxRed;
		private System.Windows.Forms.Label m_lblBottom;
		private System.Windows.Forms.Label m_lblGreen;
		private System.Windows.Forms.Label m_lblRed;

		public SyncronizeDirection()
		{
			InitializeComponent();

            // StepName is the name by which the wizard's SelectStep calls address a step, as the
            // objects step does with "Script" and "Errors".
            StepName = "Direction";
            Caption = Settings.GetResString("SynchronizeDirectionCaption");
            BannerCaption = Settings.GetResString("SynchronizeDirectionBannerCaption");
            BannerText =  Settings.GetResString("SynchronizeDirectionBannerText");

            HelpPageName = "/Server_Compare/Select_Synchronization_Direction.htm";

            lblTop.Text = Settings.GetResString("SynchDirectionText");
        }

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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SyncronizeDirection));
            this.m_btnFirstToSecond = new System.Windows.Forms.RadioButton();
            this.m_btnSecondToFirst = new System.Windows.Forms.RadioButton();
            this.m_imgFirstToSecond = new System.Windows.Forms.PictureBox();
            this.m_imgSecondToFirst = new System.Windows.Forms.PictureBox();
            this.lblTop = new System.Windows.Forms.Label();
            this.m_pictureBoxGreen = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxRed = new System.Windows.Forms.PictureBox();
            this.m_lblBottom = new System.Windows.Forms.Label();
            this.m_lblGreen = new System.Windows.Forms.Label();
            this.m_lblRed = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_btnFirstToSecond
            // 
            this.m_btnFirstToSecond.Checked = true;
            this.m_btnFirstToSecond.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnFirstToSecond.ImageIndex = 1;
            this.m_btnFirstToSecond.Location = new System.Drawing.Point(28, 36);
            this.m_btnFirstToSecond.Name = "m_btnFirstToSecond";
            this.m_btnFirstToSecond.Size = new System.Drawing.Size(464, 16);
            this.m_btnFirstToSecond.TabIndex = 0;
            this.m_btnFirstToSecond.TabStop = true;
            this.m_btnFirstToSecond.Text = "form <First> to <Second>";
            this.m_btnFirstToSecond.Click += new System.EventHandler(this.m_btnSecondToFirst_Click);
            // 
            // m_btnSecondToFirst
            // 
            this.m_btnSecondToFirst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSecondToFirst.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnSecondToFirst.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnSecondToFirst.Location = new System.Drawing.Point(28, 60);
            this.m_btnSecondToFirst.Name = "m_btnSecondToFirst";
            this.m_btnSecondToFirst.Size = new System.Drawing.Size(446, 16);
            this.m_btnSecondToFirst.TabIndex = 1;
            this.m_btnSecondToFirst.TabStop = true;
            this.m_btnSecondToFirst.Text = "from <Second> to <First>";
            this.m_btnSecondToFirst.Click += new System.EventHandler(this.m_btnSecondToFirst_Click);
            // 
            // m_imgFirstToSecond
            // 
            this.m_imgFirstToSecond.Image = ((System.Drawing.Image)(resources.GetObject("m_imgFirstToSecond.Image")));
            this.m_imgFirstToSecond.Location = new System.Drawing.Point(148, 112);
            this.m_imgFirstToSecond.Name = "m_imgFirstToSecond";
            this.m_imgFirstToSecond.Size = new System.Drawing.Size(192, 56);
            this.m_imgFirstToSecond.TabIndex = 2;
            this.m_imgFirstToSecond.TabStop = false;
            this.m_imgFirstToSecond.Click += new System.EventHandler(this.m_imgFirstToSecond_Click);
            // 
            // m_imgSecondToFirst
            // 
            this.m_imgSecondToFirst.Image = ((System.Drawing.Image)(resources.GetObject("m_imgSecondToFirst.Image")));
            this.m_imgSecondToFirst.Location = new System.Drawing.Point(148, 112);
            this.m_imgSecondToFirst.Name = "m_imgSecondToFirst";
            this.m_imgSecondToFirst.Size = new System.Drawing.Size(192, 56);
            this.m_imgSecondToFirst.TabIndex = 3;
            this.m_imgSecondToFirst.TabStop = false;
            this.m_imgSecondToFirst.Click += new System.EventHandler(this.m_imgSecondToFirst_Click);
            // 
            // lblTop
            // 
            this.lblTop.Location = new System.Drawing.Point(28, 8);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(394, 23);
            this.lblTop.TabIndex = 4;
            this.lblTop.Text = "Generate synchronization script in the following direction:";
            // 
            // m_pictureBoxGreen
            // 
            this.m_pictureBoxGreen.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxGreen.Image")));
            this.m_pictureBoxGreen.Location = new System.Drawing.Point(76, 220);
            this.m_pictureBoxGreen.Name = "m_pictureBoxGreen";
            this.m_pictureBoxGreen.Size = new System.Drawing.Size(16, 16);
            this.m_pictureBoxGreen.TabIndex = 5;
            this.m_pictureBoxGreen.TabStop = false;
            // 
            // m_pictureBoxRed
            // 
            this.m_pictureBoxRed.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxRed.Image")));
            this.m_pictureBoxRed.Location = new System.Drawing.Point(76, 240);
            this.m_pictureBoxRed.Name = "m_pictureBoxRed";
            this.m_pictureBoxRed.Size = new System.Drawing.Size(16, 16);
            this.m_pictureBoxRed.TabIndex = 6;
            this.m_pictureBoxRed.TabStop = false;
            // 
            // m_lblBottom
            // 
            this.m_lblBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lblBottom.Location = new System.Drawing.Point(32, 192);
            this.m_lblBottom.Name = "m_lblBottom";
            this.m_lblBottom.Size = new System.Drawing.Size(444, 2);
            this.m_lblBottom.TabIndex = 7;
            // 
            // m_lblGreen
            // 
            this.m_lblGreen.Location = new System.Drawing.Point(96, 216);
            this.m_lblGreen.Name = "m_lblGreen";
            this.m_lblGreen.Size = new System.Drawing.Size(328, 16);
            this.m_lblGreen.TabIndex = 8;
            this.m_lblGreen.Text = "<First>";
            this.m_lblGreen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblRed
            // 
            this.m_lblRed.Location = new System.Drawing.Point(96, 236);
            this.m_lblRed.Name = "m_lblRed";
            this.m_lblRed.Size = new System.Drawing.Size(328, 16);
            this.m_lblRed.TabIndex = 9;
            this.m_lblRed.Text = "<Second>";
            this.m_lblRed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SyncronizeDirection
            // 
            this.Controls.Add(this.m_lblRed);
            this.Controls.Add(this.m_lblGreen);
            this.Controls.Add(this.m_lblBottom);
            this.Controls.Add(this.m_pictureBoxRed);
            this.Controls.Add(this.m_pictureBoxGreen);
            this.Controls.Add(this.m_imgFirstToSecond);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.m_imgSecondToFirst);
            this.Controls.Add(this.m_btnFirstToSecond);
            this.Controls.Add(this.m_btnSecondToFirst);
            this.Name = "SyncronizeDirection";
            this.Size = new System.Drawing.Size(510, 260);
            this.ResumeLayout(false);

		}
		#endregion

        #region Properties

        private SyncronizeWizard wizard
        {
            get { return this.WizardForm as SyncronizeWizard; }
        }

        #endregion

        #region Events

        public override void OnFirstSelect()
        {
            // Index 0 of the wizard's banner list is used for this step, while the objects step
            // uses index 2.
            TopBanner = wizard.TopBannerList.Images[0];

            Changed = true;
            // Both radio labels use one format string with the server names swapped: for first
            // server A and second server B, the first button gets (A, B) and the second gets (B,
            // A).
            m_btnFirstToSecond.Text = string.Format(Settings.GetResString("SynchronizeDirectionIndicator"),
                                        (wizard.Params.Root.FirstObject as ServerObject).ServerName,
                                        (wizard.Params.Root.SecondObject as ServerObject).ServerName);
            m_btnSecondToFirst.Text = string.Format(Settings.GetResString("SynchronizeDirectionIndicator"),
                                        (wizard.Params.Root.SecondObject as ServerObject).ServerName,
                                        (wizard.Params.Root.FirstObject as ServerObject).ServerName);

            // Each legend label prefixes a server name with a dash, for example "- A" beside the
            // green icon and "- B" beside the red one.
            m_lblGreen.Text = "- " + (wizard.Params.Root.FirstObject as ServerObject).ServerName;
            m_lblRed.Text = "- " + (wizard.Params.Root.SecondObject as ServerObject).ServerName;
        }

        public override void OnSelected(WizardControlEventArgs e)
        {
            // Reloading on every entry shows whatever direction Params holds at that moment, and
            // then the wizard is refreshed.
            this.loadDirection();
            wizard.Refresh();
        }

        public override void OnDeselected(WizardControlEventArgs e)
        {
            // Writing back on deselect is the only place in this class where the radio choice
            // reaches Params.
            this.saveDirection();
        }

        private void loadDirection()
        {
            m_btnFirstToSecond.Checked  = (this.wizard.Params.Direction == SyncDirection.FirstToSecond);
            m_btnSecondToFirst.Checked = (this.wizard.Params.Direction == SyncDirection.SecondToFirst);
        }

        private void saveDirection()
        {
            // Any state other than the first button being checked is stored as SecondToFirst.
            this.wizard.Params.Direction = m_btnFirstToSecond.Checked ? SyncDirection.FirstToSecond : SyncDirection.SecondToFirst;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Clicking a picture checks the radio button that matches it.
        /// </summary>
        private void m_imgFirstToSecond_Click(object sender, EventArgs e)
        {
            m_btnFirstToSecond.Checked = true;
        }

		private void m_imgSecondToFirst_Click(object sender, EventArgs e)
        {
            m_btnSecondToFirst.Checked = true;
        }

        /// <summary>
        /// Handles Click for both radio buttons and tells them apart by sender. Both pictures are
        /// placed at (148, 112), so bringing one to the front hides the other.
        /// </summary>
        private void m_btnSecondToFirst_Click(object sender, EventArgs e)
        {
            if (sender == m_btnFirstToSecond)
            {
                m_imgFirstToSecond.BringToFront();
            } 
            else if (sender == m_btnSecondToFirst) 
            {
                m_imgSecondToFirst.BringToFront();
            }
        }

        #endregion
    }
}

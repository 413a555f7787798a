/*
 * Base form for Wizard97-style wizards. It loads its logo, background and banner images, then,
 * outside design mode, lets derived classes add pages through InitializeSteps and AddStep. It
 * gives the buttons the system look and finds the buttons and banner controls built by WizardForm
 * by name, then moves them. It hides the exit message while the first page is shown. LockWizard
 * and UnlockWizard block and restore cancelling, and FixFinishStep turns the current page into a
 * final one that reports success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI;
using Quest.DBAdmin.CnS.Common;

namespace Quest.Compare.Server.MSSQL.UI.Wizards
{
	public class WizardBase : WizardForm
    {
        private PictureBox			        m_background;
        private PictureBox				    m_logo;
        private ImageList                   m_imageListTopBanner;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the exit message while page 0 is shown; see WizardBase_PageChanged.
        /// </summary>
        private string						m_exitMessage		= String.Empty;
		/// <summary>
		/// Set only by FixFinishStep.
		/// </summary>
		private bool						m_wizardResult		= false;

        public WizardBase() : base(WizardMode.Wizard97)
        {
            InitializeComponent();

            if (!DesignMode)
            {
                // Calls InitializeSteps, so derived overrides run before the body of the derived
                // constructor.
                MyInitialize();
            }
        }

        public virtual ImageList TopBannerList
        {
            get
            {
                return this.m_imageListTopBanner;
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardBase));
			this.m_logo = new System.Windows.Forms.PictureBox();
			this.m_background = new System.Windows.Forms.PictureBox();
			this.m_imageListTopBanner = new System.Windows.Forms.ImageList(this.components);
			// 
			// m_logo
			// 
			this.m_logo.Image = ((System.Drawing.Image)(resources.GetObject("m_logo.Image")));
			this.m_logo.Location = new System.Drawing.Point(40, 96);
			this.m_logo.Name = "m_logo";
			this.m_logo.Size = new System.Drawing.Size(50, 50);
			this.m_logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.m_logo.TabIndex = 0;
			this.m_logo.TabStop = false;
			this.m_logo.Visible = false;
			// 
			// m_background
			// 
			this.m_background.Image = ((System.Drawing.Image)(resources.GetObject("m_background.Image")));
			this.m_background.Location = new System.Drawing.Point(40, 160);
			this.m_background.Name = "m_background";
			this.m_background.TabIndex = 1;
			this.m_background.TabStop = false;
			this.m_background.Visible = false;
			// 
			// m_imageListTopBanner
			// 
			this.m_imageListTopBanner.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.m_imageListTopBanner.ImageSize = new System.Drawing.Size(49, 49);
			this.m_imageListTopBanner.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListTopBanner.ImageStream")));
			this.m_imageListTopBanner.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// WizardBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(584, 395);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WizardBase";
			this.NavigationPanelWidth = 150;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WizardIcon = ((System.Drawing.Icon)(resources.GetObject("$this.WizardIcon")));

        }
        #endregion

        private void MyInitialize()
        {
            InitializeSteps();
            SetStyleForButtons(this);
            this.ShowNavigationPanel = false;
            this.TopBanner = this.m_logo.Image;
            this.LeftBackground = this.m_background.Image;
            // The width follows the background image even though the navigation panel is hidden.
            this.NavigationPanelWidth = this.m_background.Image.Width;
			// Controls built by WizardForm are found by Name through a recursive search of the
			// control tree.
			Control pbTopBanner = FindControl(this, "pbTopBanner");
			if (pbTopBanner != null)
			{
				pbTopBanner.BackgroundImage = null;
				(pbTopBanner as PictureBox).SizeMode = PictureBoxSizeMode.CenterImage;
			}
			Control btnHelp										= FindControl(this, "btnHelp");
			Control btnBack										= FindControl(this, "btnBack");
			Control btnNext										= FindControl(this, "btnNext");
			Control btnOk										= FindControl(this, "btnOk");
			Control btnCancel									= FindControl(this, "btnCancel");
			this.SetButtonText(WizardButtonType.Next, "&Next >");
			this.SetButtonText(WizardButtonType.Back, "< &Back ");
	        btnCancel.Size								= new Size(78, 22);
            btnBack.Size                                = new Size(78, 22);
			btnNext.Size								= new Size(78, 22);
			btnHelp.Size								= new Size(78, 22);
			btnHelp.Visible = false;
			
			if (btnHelp != null && btnBack != null && btnNext != null && btnOk != null && btnCancel != null)
			{
				// Ok is hidden, and Next, Back and Help move right by the Ok-to-Cancel distance to
				// close the gap. For example, with Ok.Left 400 and Cancel.Left 480, each moves 80
				// pixels.
				int length = btnCancel.Left - btnOk.Left;

				btnOk.Visible = false;
				btnNext.Left += length;
				btnBack.Left += length;
				btnHelp.Left += length;
			}
            PageChanged += new WizardControlEventHandler(WizardBase_PageChanged);
            ShowHelp   += new WizardControlEventHandler(WizardBase_ShowHelp);
        } // MyInitialize

        #region Event handlers
        /// <summary>
        /// Recurses through the control tree and gives every ButtonBase the system flat style; the
        /// children of a button are not visited.
        /// </summary>
        private void SetStyleForButtons(Control container)
        {
            if (container is ButtonBase)
            {
                (container as ButtonBase).FlatStyle = FlatStyle.System;
            }
            else
            {
                foreach (Control item in container.Controls)
                {
                    SetStyleForButtons(item);
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search: a control's own name is checked before its children, so
        /// the first match in Controls order wins; returns null when nothing matches.
        /// </summary>
        internal Control FindControl(Control container, string name)
        {
            foreach (Control control in container.Controls)
            {
                if (control.Name != null && control.Name == name)
                {
                    return control;
                }
                else
                {
                    Control found = FindControl(control, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private void WizardBase_VisibleChanged(object sender, System.EventArgs e)
        {
            // Removes itself so that the layout below runs only once.
            VisibleChanged -= new EventHandler(WizardBase_VisibleChanged);
            // set correct values for banner components
            Control BannerName = FindControl(this, "BannerName");
            Control BannerText = FindControl(this, "BannerText");
            Control topPanel = FindControl(this, "topPanel");
            Control pbTopBanner = FindControl(this, "pbTopBanner");
            if (pbTopBanner != null && topPanel != null && BannerName != null && BannerText != null)
            {
                pbTopBanner.Width = this.m_logo.Width;
                pbTopBanner.Height = this.m_logo.Height;
                // Centres the banner vertically in the top panel and uses the same gap as the
                // right margin. A 60-high panel and a 50-high banner give top 5 and left equal to
                // the panel width minus 55. A banner taller than the panel gets top 0.
                int top = (topPanel.Height - pbTopBanner.Height) / 2;
                if (top < 0)
                {
                    top = 0;
                }
                pbTopBanner.Left = topPanel.Width - pbTopBanner.Width - top;
                pbTopBanner.Top = top;
                pbTopBanner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            }
        }
        /// <summary>
        /// On entering page 0 the exit message is saved and cleared; on leaving page 0 it is
        /// restored, so the first page carries no exit message. Index values come from AddStep.
        /// </summary>
        private void WizardBase_PageChanged(object sender, WizardControlEventArgs e)
        {
            if (e.Control.Index == 0)
            {
                m_exitMessage = this.ExitMessage;
                this.ExitMessage = String.Empty;
            }
            else if (e.PreviousControl.Index == 0)
            {
                this.ExitMessage = m_exitMessage;
                m_exitMessage = String.Empty;
            }
        }

        /// <summary>
        /// Attached by LockWizard to refuse every cancel while the wizard is locked.
        /// </summary>
        private void wizard_Canceling(object sender, WizardControlEventArgs e)
		{
			e.Cancel = true;
		}

        private void WizardBase_ShowHelp(object sender, WizardControlEventArgs e)
        {

        }
        #endregion

        protected virtual void InitializeSteps()
        {
        } // InitializeSteps

        protected void AddStep(IWizardControl step)
        {
            // Stores the position returned by Add on the step, so page handlers can compare Index.
            step.Index = this.Add(step);
        } // AddStep

		private event HelpEventHandlerAdv m_helpActivated;

        /// <summary>
        /// Public accessors forward to a private event; OnHelpActivated raises it only when it has
        /// subscribers.
        /// </summary>
        public event HelpEventHandlerAdv HelpActivated
        {
            add
            {
                m_helpActivated += value;
            }
            remove
            {
                m_helpActivated -= value;
            }
        }

        protected virtual void OnHelpActivated(HelpEventArgsAdv e)
        {
            if (m_helpActivated != null)
            {
                m_helpActivated(this, e);
            }
        }

        public virtual bool WizardResult
        {
            get
            {
                return m_wizardResult;
            }
        }  // WizardResult

        #region Public methods
        /// <summary>
        /// Each call adds one Canceling subscription, and UnlockWizard removes one, because
        /// delegates with the same target and method compare equal; calls should therefore be
        /// paired.
        /// </summary>
        public void LockWizard()
        {
            this.LockSelectedControl();
            this.SetButtonEnabled(WizardButtonType.Cancel, false);
            this.Canceling += new WizardControlEventHandler(wizard_Canceling);
        } // LockWizard

        public void UnlockWizard()
        {
            this.UnlockSelectedControl();
            this.SetButtonEnabled(WizardButtonType.Cancel, true);
            this.Canceling -= new WizardControlEventHandler(wizard_Canceling);
        } // UnlockWizard

        /// <summary>
        /// Disables Cancel and Back, hides Back and Help, clears the exit message and sets
        /// WizardResult to true.
        /// </summary>
        public void FixFinishStep()
        {
            this.SetButtonEnabled(WizardButtonType.Cancel, false);
			this.SetButtonEnabled(WizardButtonType.Back, false);
			this.ExitMessage		= String.Empty;
            m_wizardResult			= true;
			Control btnHelp			= FindControl(this, "btnHelp");
			Control btnBack			= FindControl(this, "btnBack");
			Control btnNext			= FindControl(this, "btnNext");
			Control btnOk			= FindControl(this, "btnOk");
			Control btnCancel		= FindControl(this, "btnCancel");
			if (btnHelp != null)
			{
				btnHelp.Visible		= false;
			}
			if (btnBack != null)
			{
				btnBack.Visible		= false;
			}
        } // FixFinishStep
        #endregion
    } // WizardBase
}

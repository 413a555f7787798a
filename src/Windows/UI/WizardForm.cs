using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quest.Windows.UI.Wizard;

namespace Quest.Windows.UI
{
	/// <summary>
	/// A wizard window: a header (step title, description and picture), an optional navigation
	/// panel listing the steps, the area of the selected step and the Help, Back, Next, Finish
	/// and Cancel buttons. Steps are WizardControls added with Add; Next and Back move to the
	/// next or previous enabled step, Next on the last step finishes (DialogResult.OK) and
	/// Cancel closes with DialogResult.Cancel.
	/// The child controls have fixed names (topPanel, pbTopBanner, BannerName, BannerText,
	/// btnHelp, btnBack, btnNext, btnOk, btnCancel) that derived forms look up.
	/// </summary>
	public class WizardForm : Form
	{
		private const int ButtonWidth = 78;
		private const int ButtonHeight = 23;
		private const int ButtonGap = 6;

		private readonly List<WizardControl> m_steps = new List<WizardControl>();
		private readonly List<Label> m_stepLabels = new List<Label>();
		private int m_current = -1;
		private bool m_locked;
		private bool m_closingByButton;
		private bool m_showNavigationPanel = true;
		private Image m_topBanner;
		private string m_exitMessage = string.Empty;
		private string m_nextText = "&Next >";
		private string m_finishText = "&Finish";
		private bool m_backEnabled = true;
		private bool m_nextEnabled = true;
		private bool m_finishEnabled = true;
		private bool m_cancelEnabled = true;

		private readonly Font m_boldFont;
		private readonly Panel m_navigationPanel;
		private readonly Panel m_topPanel;
		private readonly Label m_topLine;
		private readonly PictureBox m_pbTopBanner;
		private readonly Label m_bannerName;
		private readonly Label m_bannerText;
		private readonly Panel m_stepPanel;
		private readonly Button m_btnHelp;
		private readonly Button m_btnBack;
		private readonly Button m_btnNext;
		private readonly Button m_btnOk;
		private readonly Button m_btnCancel;

		public event WizardControlEventHandler PageChanged;
		public event WizardControlEventHandler Canceling;
		public event WizardControlEventHandler ShowHelp;

		/// <summary>
		/// Creates an empty wizard; mode chooses the layout (Wizard97 is the only one).
		/// </summary>
		public WizardForm(WizardMode mode)
		{
			SuspendLayout();
			ClientSize = new Size(584, 395);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			m_boldFont = new Font(Font, FontStyle.Bold);

			// Each panel starts at the size docking will give it, so the anchored controls inside
			// keep their distances to its edges when the window is resized.
			m_navigationPanel = new Panel();
			m_navigationPanel.Name = "navigationPanel";
			m_navigationPanel.Dock = DockStyle.Left;
			m_navigationPanel.Width = 150;
			m_navigationPanel.BackgroundImageLayout = ImageLayout.None;

			// Header: step title and description on the left, the picture on the right.
			m_topPanel = new Panel();
			m_topPanel.Name = "topPanel";
			m_topPanel.Dock = DockStyle.Top;
			m_topPanel.Size = new Size(ClientSize.Width - m_navigationPanel.Width, 60);
			m_topPanel.BackColor = SystemColors.Window;
			m_pbTopBanner = new PictureBox();
			m_pbTopBanner.Name = "pbTopBanner";
			m_pbTopBanner.Bounds = new Rectangle(m_topPanel.Width - 55, 5, 50, 50);
			m_pbTopBanner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_pbTopBanner.SizeMode = PictureBoxSizeMode.Zoom;
			m_bannerName = new Label();
			m_bannerName.Name = "BannerName";
			m_bannerName.Font = m_boldFont;
			m_bannerName.Bounds = new Rectangle(20, 9, m_pbTopBanner.Left - 26, 18);
			m_bannerName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_bannerText = new Label();
			m_bannerText.Name = "BannerText";
			m_bannerText.Bounds = new Rectangle(36, 28, m_pbTopBanner.Left - 42, 30);
			m_bannerText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_topPanel.Controls.Add(m_pbTopBanner);
			m_topPanel.Controls.Add(m_bannerName);
			m_topPanel.Controls.Add(m_bannerText);
			m_topLine = CreateLine("topLine");

			m_stepPanel = new Panel();
			m_stepPanel.Name = "stepPanel";
			m_stepPanel.Dock = DockStyle.Fill;

			// Button bar: an etched line, then Help, Back and Next, Finish, Cancel from the right.
			Panel buttonPanel = new Panel();
			buttonPanel.Name = "buttonPanel";
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Size = new Size(ClientSize.Width, 46);
			buttonPanel.Controls.Add(CreateLine("buttonLine"));
			int left = buttonPanel.Width - 11 - ButtonWidth;
			m_btnCancel = CreateButton("btnCancel", "Cancel", left, buttonPanel);
			left -= ButtonWidth + ButtonGap;
			m_btnOk = CreateButton("btnOk", m_finishText, left, buttonPanel);
			left -= ButtonWidth + ButtonGap;
			m_btnNext = CreateButton("btnNext", m_nextText, left, buttonPanel);
			left -= ButtonWidth;
			m_btnBack = CreateButton("btnBack", "< &Back", left, buttonPanel);
			left -= ButtonWidth + ButtonGap;
			m_btnHelp = CreateButton("btnHelp", "&Help", left, buttonPanel);
			m_btnCancel.Click += new EventHandler(btnCancel_Click);
			m_btnOk.Click += new EventHandler(btnOk_Click);
			m_btnNext.Click += new EventHandler(btnNext_Click);
			m_btnBack.Click += new EventHandler(btnBack_Click);
			m_btnHelp.Click += new EventHandler(btnHelp_Click);

			// Docking goes from the last added control to the first: the navigation panel takes
			// the full height on the left, the header the top of the rest, the step what is left.
			Panel body = new Panel();
			body.Name = "bodyPanel";
			body.Dock = DockStyle.Fill;
			body.Controls.Add(m_stepPanel);
			body.Controls.Add(m_topLine);
			body.Controls.Add(m_topPanel);
			body.Controls.Add(m_navigationPanel);
			Controls.Add(body);
			Controls.Add(buttonPanel);
			ResumeLayout(false);
		}

		#region Properties

		/// <summary>
		/// The window title.
		/// </summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public Icon WizardIcon
		{
			get { return Icon; }
			set { Icon = value; }
		}

		/// <summary>
		/// Header picture for steps that have none of their own.
		/// </summary>
		public Image TopBanner
		{
			get { return m_topBanner; }
			set
			{
				m_topBanner = value;
				RefreshHeader(CurrentStep);
			}
		}

		/// <summary>
		/// Picture drawn behind the step list of the navigation panel.
		/// </summary>
		public Image LeftBackground
		{
			get { return m_navigationPanel.BackgroundImage; }
			set { m_navigationPanel.BackgroundImage = value; }
		}

		public int NavigationPanelWidth
		{
			get { return m_navigationPanel.Width; }
			set { m_navigationPanel.Width = value; }
		}

		/// <summary>
		/// Whether the list of steps is shown on the left of steps that have a caption banner.
		/// </summary>
		public bool ShowNavigationPanel
		{
			get { return m_showNavigationPanel; }
			set
			{
				m_showNavigationPanel = value;
				ArrangeStep(CurrentStep);
			}
		}

		/// <summary>
		/// Question asked (Yes/No) before the wizard is cancelled; empty closes without asking.
		/// </summary>
		public string ExitMessage
		{
			get { return m_exitMessage; }
			set { m_exitMessage = value ?? string.Empty; }
		}

		private WizardControl CurrentStep
		{
			get { return m_current >= 0 ? m_steps[m_current] : null; }
		}

		#endregion

		#region Steps

		/// <summary>
		/// Appends a step and returns its position. Steps are shown in the order they are added.
		/// </summary>
		public int Add(IWizardControl control)
		{
			WizardControl step = control as WizardControl;
			if (step == null)
				throw new ArgumentException("A wizard step must be a WizardControl.", "control");

			int index = m_steps.Count;
			m_steps.Add(step);
			step.AttachTo(this);
			step.Visible = false;
			step.Dock = DockStyle.Fill;
			m_stepPanel.Controls.Add(step);

			Label label = new Label();
			label.Text = step.Caption;
			label.BackColor = Color.Transparent;
			label.Size = new Size(m_navigationPanel.Width - 14, 20);
			label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label.Cursor = Cursors.Hand;
			label.Click += new EventHandler(stepLabel_Click);
			m_stepLabels.Add(label);
			m_navigationPanel.Controls.Add(label);
			ArrangeStep(CurrentStep);
			return index;
		}

		/// <summary>
		/// Moves to the step with this StepName, forwards if it comes later and back otherwise.
		/// The usual checks apply: leaving forwards needs the current step to be valid, and either
		/// step may refuse the move.
		/// </summary>
		public void SelectStep(string stepName)
		{
			int index = m_steps.FindIndex(delegate(WizardControl s) { return s.StepName == stepName; });
			if (index < 0)
				throw new ArgumentException("The wizard has no step named '" + stepName + "'.", "stepName");
			MoveTo(index, index > m_current ? WizardDirection.Forward : WizardDirection.Back);
		}

		/// <summary>
		/// Keeps the user on the selected step: Back, Next, Finish and the step list are disabled
		/// until UnlockSelectedControl. Cancel is not affected.
		/// </summary>
		public void LockSelectedControl()
		{
			m_locked = true;
			RefreshButtons();
		}

		public void UnlockSelectedControl()
		{
			m_locked = false;
			RefreshButtons();
		}

		/// <summary>
		/// The whole move protocol: the step being left is validated (forward moves only) and
		/// gets OnDeselecting, the step being entered OnSelecting; either may cancel, and either
		/// may move the wizard elsewhere itself (SelectStep), which ends this move. Then the
		/// steps are swapped, followed by OnDeselected, OnFirstSelect (once per step),
		/// OnSelected and PageChanged.
		/// </summary>
		private void MoveTo(int index, WizardDirection direction)
		{
			if (index < 0 || index >= m_steps.Count || index == m_current)
				return;

			WizardControl from = CurrentStep;
			WizardControl to = m_steps[index];
			if (from != null && index > m_current && !from.IsValid(ValidationMode.Manual))
				return;

			WizardControlEventArgs e = new WizardControlEventArgs(to, from, direction);
			if (from != null)
			{
				from.OnDeselecting(e);
				if (e.Cancel || CurrentStep != from)
					return;
			}
			to.OnSelecting(e);
			if (e.Cancel || CurrentStep != from)
				return;

			m_current = index;
			ArrangeStep(to);
			to.Visible = true;
			to.BringToFront();
			if (from != null)
			{
				from.Visible = false;
				from.OnDeselected(e);
			}
			if (to.TakeFirstSelect())
				to.OnFirstSelect();
			RefreshHeader(to);
			RefreshButtons();
			to.OnSelected(e);
			if (CurrentStep == to)
			{
				if (PageChanged != null)
					PageChanged(this, e);
				RefreshButtons();
			}
		}

		private int NextEnabledIndex(int from, int step)
		{
			for (int i = from + step; i >= 0 && i < m_steps.Count; i += step)
			{
				if (m_steps[i].Enabled)
					return i;
			}
			return -1;
		}

		#endregion

		#region Buttons

		public void SetButtonEnabled(WizardButtonType button, bool enabled)
		{
			switch (button)
			{
				case WizardButtonType.Back: m_backEnabled = enabled; break;
				case WizardButtonType.Next: m_nextEnabled = enabled; break;
				case WizardButtonType.Finish: m_finishEnabled = enabled; break;
				case WizardButtonType.Cancel: m_cancelEnabled = enabled; break;
			}
			RefreshButtons();
		}

		/// <summary>
		/// The Next text is shown on every step but the last, where Next reads as Finish.
		/// </summary>
		public void SetButtonText(WizardButtonType button, string text)
		{
			switch (button)
			{
				case WizardButtonType.Back: m_btnBack.Text = text; break;
				case WizardButtonType.Next: m_nextText = text; break;
				case WizardButtonType.Finish: m_finishText = text; m_btnOk.Text = text; break;
				case WizardButtonType.Cancel: m_btnCancel.Text = text; break;
			}
			RefreshButtons();
		}

		/// <summary>
		/// Recomputes the buttons from the states the steps asked for, the lock, the position of
		/// the selected step and its validity.
		/// </summary>
		internal void RefreshButtons()
		{
			WizardControl step = CurrentStep;
			bool valid = step == null || step.IsValid(ValidationMode.Automatic);
			bool last = NextEnabledIndex(m_current, 1) < 0;
			m_btnBack.Enabled = m_backEnabled && !m_locked && NextEnabledIndex(m_current, -1) >= 0;
			m_btnNext.Enabled = m_nextEnabled && !m_locked && valid && step != null;
			m_btnNext.Text = last ? m_finishText : m_nextText;
			m_btnOk.Enabled = m_finishEnabled && !m_locked && valid && step != null;
			m_btnCancel.Enabled = m_cancelEnabled;
			m_navigationPanel.Enabled = !m_locked;
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			MoveTo(NextEnabledIndex(m_current, -1), WizardDirection.Back);
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			int next = NextEnabledIndex(m_current, 1);
			if (next < 0)
				Finish();
			else
				MoveTo(next, WizardDirection.Next);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Finish();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (ConfirmCancel())
				CloseWith(DialogResult.Cancel);
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			if (ShowHelp != null && CurrentStep != null)
				ShowHelp(this, new WizardControlEventArgs(CurrentStep));
		}

		private void stepLabel_Click(object sender, EventArgs e)
		{
			if (!m_locked)
				MoveTo(m_stepLabels.IndexOf((Label)sender), WizardDirection.Text);
		}

		/// <summary>
		/// Closes with DialogResult.OK once the selected step is valid and agrees to be left.
		/// </summary>
		private void Finish()
		{
			WizardControl step = CurrentStep;
			if (step == null || !step.IsValid(ValidationMode.Manual))
				return;
			WizardControlEventArgs e = new WizardControlEventArgs(step, step, WizardDirection.Next);
			step.OnDeselecting(e);
			if (!e.Cancel && CurrentStep == step)
				CloseWith(DialogResult.OK);
		}

		/// <summary>
		/// Canceling handlers may refuse; otherwise ExitMessage, when set, is asked.
		/// </summary>
		private bool ConfirmCancel()
		{
			WizardControlEventArgs e = new WizardControlEventArgs(CurrentStep);
			if (Canceling != null)
				Canceling(this, e);
			if (e.Cancel)
				return false;
			return m_exitMessage.Length == 0
				|| MessageBox.Show(this, m_exitMessage, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		private void CloseWith(DialogResult result)
		{
			m_closingByButton = true;
			DialogResult = result;
			if (!Modal)
				Close();
		}

		#endregion

		#region Layout

		/// <summary>
		/// Steps with a caption banner sit under the header, beside the navigation panel when it
		/// is shown, with a margin unless they lay themselves out; the others fill the window
		/// above the buttons.
		/// </summary>
		private void ArrangeStep(WizardControl step)
		{
			bool banner = step == null || step.ShowsCaptionBanner;
			m_topPanel.Visible = banner;
			m_topLine.Visible = banner;
			m_navigationPanel.Visible = banner && m_showNavigationPanel;
			m_stepPanel.Padding = step != null && !step.DrawsItself ? new Padding(11, 8, 11, 0) : Padding.Empty;
			// The step list shows the enabled steps, the selected one in bold.
			int top = 14;
			for (int i = 0; i < m_stepLabels.Count; i++)
			{
				Label label = m_stepLabels[i];
				label.Text = m_steps[i].Caption;
				label.Font = i == m_current ? m_boldFont : Font;
				label.Visible = m_steps[i].Enabled;
				label.Location = new Point(10, top);
				if (label.Visible)
					top += 22;
			}
		}

		/// <summary>
		/// Shows the title, description and picture of the step in the header if it is the
		/// selected one.
		/// </summary>
		internal void RefreshHeader(WizardControl step)
		{
			if (step == null || step != CurrentStep)
				return;
			m_bannerName.Text = step.BannerCaption;
			m_bannerText.Text = step.BannerText;
			m_pbTopBanner.Image = step.TopBanner ?? m_topBanner;
		}

		private static Label CreateLine(string name)
		{
			Label line = new Label();
			line.Name = name;
			line.Dock = DockStyle.Top;
			line.Height = 2;
			line.BorderStyle = BorderStyle.Fixed3D;
			return line;
		}

		private static Button CreateButton(string name, string text, int left, Panel panel)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.Bounds = new Rectangle(left, 12, ButtonWidth, ButtonHeight);
			button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			panel.Controls.Add(button);
			return button;
		}

		#endregion

		#region Form events

		/// <summary>
		/// The first enabled step is shown when the window loads, so that steps can use data
		/// set on the wizard after it was created.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (m_current < 0)
				MoveTo(NextEnabledIndex(-1, 1), WizardDirection.Next);
		}

		/// <summary>
		/// Closing the window from its title bar counts as Cancel and may be refused the same way.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!m_closingByButton && e.CloseReason == CloseReason.UserClosing && !ConfirmCancel())
				e.Cancel = true;
			m_closingByButton = false;
			base.OnFormClosing(e);
		}

		#endregion
	}
}

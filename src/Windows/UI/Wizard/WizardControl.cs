using System.Drawing;
using System.Windows.Forms;

namespace Quest.Windows.UI.Wizard
{
	/// <summary>
	/// A step of a WizardForm. The step names itself (StepName, used by WizardForm.SelectStep),
	/// describes itself for the header (BannerCaption, BannerText, TopBanner) and the navigation
	/// panel (Caption), and overrides the On* methods to take part in moves between steps.
	/// </summary>
	public class WizardControl : UserControl, IWizardControl
	{
		private string m_stepName = string.Empty;
		private string m_caption = string.Empty;
		private string m_bannerCaption = string.Empty;
		private string m_bannerText = string.Empty;
		private string m_helpPageName = string.Empty;
		private Image m_topBanner;
		private bool m_changed;
		private int m_index = -1;
		private WizardForm m_wizardForm;
		private bool m_firstSelectDone;

		public string StepName
		{
			get { return m_stepName; }
			set { m_stepName = value ?? string.Empty; }
		}

		/// <summary>
		/// Short name of the step, listed in the navigation panel.
		/// </summary>
		public string Caption
		{
			get { return m_caption; }
			set { m_caption = value ?? string.Empty; }
		}

		/// <summary>
		/// Title shown in the wizard header while the step is selected.
		/// </summary>
		public string BannerCaption
		{
			get { return m_bannerCaption; }
			set { m_bannerCaption = value ?? string.Empty; }
		}

		/// <summary>
		/// Description shown under the title in the wizard header.
		/// </summary>
		public string BannerText
		{
			get { return m_bannerText; }
			set { m_bannerText = value ?? string.Empty; }
		}

		/// <summary>
		/// Help topic of the step, a page path inside the help file.
		/// </summary>
		public string HelpPageName
		{
			get { return m_helpPageName; }
			set { m_helpPageName = value ?? string.Empty; }
		}

		/// <summary>
		/// Picture in the header while the step is selected; null shows the wizard's own
		/// TopBanner. Setting it on the selected step updates the header at once.
		/// </summary>
		public Image TopBanner
		{
			get { return m_topBanner; }
			set
			{
				m_topBanner = value;
				if (m_wizardForm != null)
					m_wizardForm.RefreshHeader(this);
			}
		}

		/// <summary>
		/// Set by the step when its data has changed; setting it makes the wizard re-check the
		/// step's validity and buttons.
		/// </summary>
		public bool Changed
		{
			get { return m_changed; }
			set
			{
				m_changed = value;
				if (m_changed)
					OnChanged(new WizardControlEventArgs(this));
			}
		}

		public int Index
		{
			get { return m_index; }
			set { m_index = value; }
		}

		/// <summary>
		/// The wizard hosting the step; null until the step is added to one.
		/// </summary>
		public WizardForm WizardForm
		{
			get { return m_wizardForm; }
		}

		/// <summary>
		/// False for steps drawn without the wizard header and navigation panel (welcome and
		/// completion steps); they fill the whole window above the buttons.
		/// </summary>
		protected virtual bool HasCaptionBanner()
		{
			return true;
		}

		/// <summary>
		/// True for steps that lay out their whole area themselves; the wizard then leaves no
		/// margin around them.
		/// </summary>
		protected virtual bool IsOwnerDraw()
		{
			return false;
		}

		/// <summary>
		/// Whether the step may be left forwards or finished. The wizard also disables Next and
		/// Finish while it returns false.
		/// </summary>
		public virtual bool IsValid(ValidationMode mode)
		{
			return true;
		}

		/// <summary>
		/// Tells the wizard that the step's state changed, so it re-checks IsValid and the
		/// buttons.
		/// </summary>
		protected virtual void OnChanged(WizardControlEventArgs e)
		{
			if (m_wizardForm != null)
				m_wizardForm.RefreshButtons();
		}

		/// <summary>
		/// Called once, before the first OnSelected of the step.
		/// </summary>
		public virtual void OnFirstSelect()
		{
		}

		/// <summary>
		/// Called before the step is entered; setting e.Cancel keeps the wizard where it is.
		/// </summary>
		public virtual void OnSelecting(WizardControlEventArgs e)
		{
		}

		/// <summary>
		/// Called after the step has been shown.
		/// </summary>
		public virtual void OnSelected(WizardControlEventArgs e)
		{
		}

		/// <summary>
		/// Called before the step is left; setting e.Cancel keeps the step selected.
		/// </summary>
		public virtual void OnDeselecting(WizardControlEventArgs e)
		{
		}

		/// <summary>
		/// Called after another step has been shown in place of this one.
		/// </summary>
		public virtual void OnDeselected(WizardControlEventArgs e)
		{
		}

		internal void AttachTo(WizardForm wizardForm)
		{
			m_wizardForm = wizardForm;
		}

		internal bool ShowsCaptionBanner
		{
			get { return HasCaptionBanner(); }
		}

		internal bool DrawsItself
		{
			get { return IsOwnerDraw(); }
		}

		/// <summary>
		/// Returns true the first time it is asked, so the wizard calls OnFirstSelect once.
		/// </summary>
		internal bool TakeFirstSelect()
		{
			bool first = !m_firstSelectDone;
			m_firstSelectDone = true;
			return first;
		}
	}
}

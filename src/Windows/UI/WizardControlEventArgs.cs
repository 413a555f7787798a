using System;

namespace Quest.Windows.UI
{
	public delegate void WizardControlEventHandler(object sender, WizardControlEventArgs e);

	/// <summary>
	/// Describes a wizard step event. For a move between steps, Control is the step being
	/// entered, PreviousControl the step being left and Direction how the move was asked for;
	/// a handler sets Cancel to refuse the move (or, for Canceling, to keep the wizard open).
	/// </summary>
	public class WizardControlEventArgs : EventArgs
	{
		private readonly IWizardControl m_control;
		private readonly IWizardControl m_previousControl;
		private readonly WizardDirection m_direction;
		private bool m_cancel;

		public WizardControlEventArgs(IWizardControl control)
			: this(control, null, WizardDirection.Next)
		{
		}

		internal WizardControlEventArgs(IWizardControl control, IWizardControl previousControl, WizardDirection direction)
		{
			m_control = control;
			m_previousControl = previousControl;
			m_direction = direction;
		}

		public IWizardControl Control
		{
			get { return m_control; }
		}

		/// <summary>
		/// Null when the wizard shows its first step.
		/// </summary>
		public IWizardControl PreviousControl
		{
			get { return m_previousControl; }
		}

		public WizardDirection Direction
		{
			get { return m_direction; }
		}

		public bool Cancel
		{
			get { return m_cancel; }
			set { m_cancel = value; }
		}
	}
}

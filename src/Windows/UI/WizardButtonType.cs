namespace Quest.Windows.UI
{
	/// <summary>
	/// The wizard buttons a step can enable, disable or relabel.
	/// </summary>
	public enum WizardButtonType
	{
		Back,
		Next,
		Finish,
		Cancel
	}
}

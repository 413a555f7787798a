namespace Quest.Windows.UI
{
	/// <summary>
	/// A step of a WizardForm. Index is the step's position in the wizard, set when it is added.
	/// </summary>
	public interface IWizardControl
	{
		int Index { get; set; }
	}
}

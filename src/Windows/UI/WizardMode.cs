namespace Quest.Windows.UI
{
	/// <summary>
	/// Layout of a WizardForm.
	/// </summary>
	public enum WizardMode
	{
		/// <summary>
		/// Interior steps under a header with the step's title, description and picture;
		/// steps without a caption banner (welcome, completion) fill the whole window above the
		/// buttons.
		/// </summary>
		Wizard97
	}
}

namespace Quest.Windows.UI
{
	/// <summary>
	/// Why a wizard step is asked whether it is valid.
	/// </summary>
	public enum ValidationMode
	{
		/// <summary>The wizard refreshes its buttons.</summary>
		Automatic,
		/// <summary>The user (or a step) is about to leave the step or finish.</summary>
		Manual
	}
}

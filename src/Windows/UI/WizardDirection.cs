namespace Quest.Windows.UI
{
	/// <summary>
	/// How a move between wizard steps was asked for.
	/// </summary>
	public enum WizardDirection
	{
		/// <summary>To a later step: the Next button, or SelectStep of a later step.</summary>
		Next,
		/// <summary>The same direction as Next.</summary>
		Forward = Next,
		/// <summary>To an earlier step: the Back button, or SelectStep of an earlier step.</summary>
		Back,
		/// <summary>By clicking a step's caption in the navigation panel.</summary>
		Text
	}
}

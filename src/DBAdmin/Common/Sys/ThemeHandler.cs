namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// The signature for the theme handler
	/// </summary>
	public delegate void ThemeHandler(object sender, ThemeEventArgs e);
}

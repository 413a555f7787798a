namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Summary description for LookAndFeelExStyle.
	/// </summary>
	public enum LookAndFeelExStyle
	{
		/// <summary>
		/// The numeric values do not follow declaration order, so persisted values must keep these
		/// exact numbers.
		/// </summary>
		Flat = 1,
		MixedXP = 5,
		Office2003 = 4,
		Style3D = 0,
		UltraFlat = 2,
		XP =  3
	}
}

namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// Facts about value types used when packing them into byte arrays.
	/// </summary>
	public static class TypeHelper
	{
		public static class TypeSizeof
		{
			public const int Int32Size = sizeof(int);
		}
	}
}

/*
 * Declares a class with no members except a parameterless constructor.
 */
namespace Quest.DBAdmin.Common.Sys
{
	public class EmptyObjectClass
	{
		public EmptyObjectClass()
		{
		}
	}
}

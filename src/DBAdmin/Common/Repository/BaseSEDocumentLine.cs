/*
 * Its constructor is protected, so only subclasses create instances.
 */
namespace Quest.DBAdmin.Common.Repository
{
	public class BaseSEDocumentLine
	{
		protected BaseSEDocumentLine()
		{
		}
	}
}

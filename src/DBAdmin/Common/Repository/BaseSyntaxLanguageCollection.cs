using ActiproSoftware.SyntaxEditor;

namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Коллекция синтаксических языков
	/// </summary>
	public class BaseSyntaxLanguageCollection : SyntaxLanguageCollection
	{
		/// <summary>
		/// Adds nothing to SyntaxLanguageCollection; it gives the repository layer its own
		/// collection type.
		/// </summary>
		public BaseSyntaxLanguageCollection()
		{
		}
	}
}

/*
 * A syntax language collection whose public Add forwards to the inherited AddCore and returns its
 * result.
 */
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor;

using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{
	public class SyntaxLanguageCollectionAdv : BaseSyntaxLanguageCollection
	{
		public SyntaxLanguageCollectionAdv()
		{
		}

		public int Add(SyntaxLanguage synlanguage)
		{
			return AddCore(synlanguage);
		}
	}
}

/*
 * Derives from DynamicOutliningSyntaxLanguage, and its GetTokenOutliningAction override leaves
 * outliningKey and tokenAction as the caller passed them, adding no token-based outlining.
 */
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace Quest.DBAdmin.Common.UI
{
	public class BaseDynamicOutliningSyntaxLanguage : DynamicOutliningSyntaxLanguage
	{
		public BaseDynamicOutliningSyntaxLanguage()	{}
		public BaseDynamicOutliningSyntaxLanguage(string key, bool secure) : base(key, secure) {}

		public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey,
													 ref OutliningNodeAction tokenAction)
		{}
	}
}

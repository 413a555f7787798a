/*
 * Subclass of DynamicLanguageSQL that adds no behavior; both constructors pass their arguments,
 * including the key and secure flag, straight to the base constructors.
 */
using ActiproSoftware.SyntaxEditor;

using Quest.DBAdmin.Common.UI;

namespace Quest.DBAdmin.Common.UI
{
	public class LanguageSQLOracleGeneral : Quest.DBAdmin.Common.UI.DynamicLanguageSQL 
	{
		public LanguageSQLOracleGeneral()
			: base()
		{
		}
		
		public LanguageSQLOracleGeneral(string key, bool secure)
			: base(key, secure)
		{
		}
	}
}

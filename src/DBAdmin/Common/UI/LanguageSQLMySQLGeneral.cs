/*
 * Declares a SQL syntax language that only passes its constructor arguments to DynamicLanguageSQL.
 */
using ActiproSoftware.SyntaxEditor;

namespace Quest.DBAdmin.Common.UI
{
    public class LanguageSQLMySQLGeneral : DynamicLanguageSQL
    {
        public LanguageSQLMySQLGeneral() : base()
        {
        }

        public LanguageSQLMySQLGeneral(string key, bool secure) : base(key, secure)
        {

        }
    }

}

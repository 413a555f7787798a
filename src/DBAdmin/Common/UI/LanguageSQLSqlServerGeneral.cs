/*
 * Subclass of DynamicLanguageSQL adding no members; the key and secure arguments go unchanged to
 * the base constructor.
 */
namespace Quest.DBAdmin.Common.UI
{
    public class LanguageSQLSqlServerGeneral : DynamicLanguageSQL
    {
        public LanguageSQLSqlServerGeneral()
        { }

        public LanguageSQLSqlServerGeneral(string key, bool secure)
            : base(key, secure)
        {}
    }
}

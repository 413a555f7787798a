/*
 * Subclass of DynamicLanguageSQL that adds nothing; its second constructor passes key and secure
 * to the base.
 */
namespace Quest.DBAdmin.Common.UI
{
    public class LanguageSQLDB2General : DynamicLanguageSQL
    {
        public LanguageSQLDB2General()
        { }

        public LanguageSQLDB2General(string key, bool secure)
            : base(key, secure)
        {}
    }
}

/*
 * Declares SearchHelper as an empty public class with no members.
 */
namespace Quest.DBAdmin.Common.Sys
{
    using Quest.DBAdmin.Common.Repository;

    public class SearchHelper
    {
    }
}

/*
 * Configures a leaf property node: the constructor gives it no children and no checkbox, the
 * property icon, the type text "Property" and a regular property type, then calls Open(false).
 */
namespace Quest.Compare.Server.MSSQL.PL.Components
{
    using Quest.Compare.Server.MSSQL.PL.Enumerators;
    using Quest.DBAdmin.Common.Sys;
    using System;

    [Serializable]
    public class GroupItemObject : BrowsableObjectBase
    {
        public GroupItemObject(GroupObject parent, string name) : base(parent, name)
        {
            base.HasChildObjects = false;
            base.CanCheck = false;
            base.IconType = BrowsableObjectIcons.Property;
            base.Type = "Property";
            base.PropertyType = Quest.Compare.Server.MSSQL.PL.Enumerators.PropertyType.Regular;
            base.Open(false);
        }
    }
}

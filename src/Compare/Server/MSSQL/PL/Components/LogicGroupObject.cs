namespace Quest.Compare.Server.MSSQL.PL.Components
{
	using System;

	using Quest.Compare.Server.MSSQL.PL.Enumerators;

	/// <summary>
	/// Summary description for LogicGroup.
	/// </summary>
	/// <example><code>
	/// LogicGroupObject group = new LogicGroupObject(parent, "someName");
	/// group.AddChildProperty("FirstProperty", "Property 1", "value1");
	/// group.AddChildProperty("SecondProperty", "Property 2", "value2");
	/// </code></example>
	[Serializable]
	public class LogicGroupObject : GroupObject
	{
		/// <summary>
		/// Initializes a new instance of the LogicGroupObject class.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="name"></param>
		public LogicGroupObject(GroupObject parent, string name)
			: base(parent, name)
		{
			// Marks this node as a checkable grouping of properties rather than a property itself,
			// hidden from the object path.
			this.HasChildObjects = true;
			this.CanCheck = true;
			this.Type = "LogicGroup";
			this.PropertyType = PropertyType.NonProperty;
			this.IconType = BrowsableObjectIcons.Properties;
			this.VisibleInPath = false;
		}
	}
}

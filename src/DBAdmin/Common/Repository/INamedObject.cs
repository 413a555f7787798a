namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Summary description for INamedObject.
	/// </summary>
	public interface INamedObject
	{
		string Name { get; set; }
	}
}

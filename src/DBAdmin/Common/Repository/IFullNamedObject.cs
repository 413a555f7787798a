namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Summary description for IFullNamedObject.
	/// </summary>
	public interface IFullNamedObject: INamedObject
	{
		string FullName { get; set; }
	}
}

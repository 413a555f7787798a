/*
 * Declares a renamable object with a friendly name, Filled flag and Refresh.
 */
namespace Quest.DBAdmin.Common.Repository
{
	public interface ICNSNamedObject
	{
		string Name { get; set; }
		string FriendlyName { get; }
		bool Filled { get; set; }
		void Refresh();
	}
}

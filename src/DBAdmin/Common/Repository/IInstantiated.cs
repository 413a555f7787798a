/*
 * Declares a single call that returns an instance as object.
 */
namespace Quest.DBAdmin.Common.Repository
{
	public interface IInstantiated
	{
		object GetInstance();
	}
}

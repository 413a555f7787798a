/*
 * Declares what an owning object provides: a child's dependences, and tests of a planned alter,
 * create or drop between source and destination servers, given the whole sync list and a state
 * list.
 */
using Quest.Compare.Server.MSSQL.PL.Components;


namespace Quest.Compare.Server.MSSQL.PL.Interfaces
{
	public interface IMasterObject
	{
		DependenceInfo[] GetDependences(IBrowsableObject child);

		void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer,
			IBrowsableObject oldObject, IBrowsableObject newObject, StateList state);
		void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer,
			IBrowsableObject newObject, StateList state);
		void TestDrop(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer,
			IBrowsableObject oldObject, StateList state);
	}
}

/*
 * Declares block lists for the first and second document and their correspondence lists, with
 * calls that clear either document's blocks.
 */
namespace Quest.DBAdmin.Common.Repository
{ 
	public interface IComparedBlocks 
	{
		#region Blocks functions
		ICNSOffsetBlocks BlocksFirst { get; set; }
		ICNSOffsetBlocks BlocksSecond { get; set; }
		ICNSOffsetBlocks CorrespondencesFirst { get; set; }
		ICNSOffsetBlocks CorrespondencesSecond { get; set; }

		void ClearBlocksFirst();
		void ClearBlocksSecond();
		void ClearBlocks(object oDocument);
		#endregion
	}
}

/*
 * Declares region lists for the first and second document and their correspondence lists, with
 * calls that add a region spanning a start and stop offset to either document and calls that clear
 * them.
 */
namespace Quest.DBAdmin.Common.Repository
{
	public interface IComparedRegions
	{				
		#region Regions functions
		ICNSOffsetBlocks RegionsFirst { get; set; }
		ICNSOffsetBlocks RegionsSecond { get; set; }
		ICNSOffsetBlocks CorrespondRegsFirst { get; set; }
		ICNSOffsetBlocks CorrespondRegsSecond { get; set; }

		/// <summary>
		/// Adds one region to each document in a single call, taking separate offsets, states,
		/// parents and labels for each side, and returns a success flag with both new blocks
		/// through out parameters.
		/// </summary>
		bool AddRegions(int nStartOffset1, int nStopOffset1,
			int nStartOffset2, int nStopOffset2, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2, string sLabel1, string sLabel2, 
			out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2);
		ICNSOffsetBlock AddRegionFirst(int nStartOffset, int nStopOffset, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States,
			ICNSOffsetBlock ioffsetblockParent, string sLabel);
		ICNSOffsetBlock AddRegionSecond(int nStartOffset, int nStopOffset, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States,
			ICNSOffsetBlock ioffsetblockParent, string sLabel);
		ICNSOffsetBlock AddRegion(object oDocument, int nStartOffset, int nStopOffset, 
			string sName, ICNSOffsetBlock_States ioffsetblocks_States,
			ICNSOffsetBlock ioffsetblockParent, string sLabel);
					
		void ClearRegionsFirst();
		void ClearRegionsSecond();
		void ClearRegions(object oDocument);
		#endregion
	}
}

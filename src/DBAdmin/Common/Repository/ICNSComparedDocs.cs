/*
 * Extends the compared-document contracts with calls that append text, passed by ref, to the
 * first, the second or a given document, each call taking a block name, state flags, an optional
 * parent block and a label and producing an offset block. The paired AppendBlocks forms act on
 * both documents at once and return a success flag, in two of them together with both new blocks
 * through out parameters.
 */
namespace Quest.DBAdmin.Common.Repository
{
	public interface ICNSComparedDocs: IComparedDocsSE, IComparedDocs, IComparedBlocks, IComparedRegions
	{

		bool AppendBlocks(ref string sText1, ref string sText2, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
			string sLabel1, string sLabel2, out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2 );
			
		bool AppendBlocks(ref string sText1, ref string sText2, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
			out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2 );
			
		bool AppendBlocks(ref string sText1, ref string sText2, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			string sLabel );
		
		ICNSOffsetBlock AppendBlockFirst(ref string sText, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent, string sLabel );
		
		ICNSOffsetBlock AppendBlockSecond(ref string sText, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent, string sLabel );
		
		/// <summary>
		/// The target document is typed as object, matching the object-typed DocFirst and DocSecond
		/// of IComparedDocs.
		/// </summary>
		ICNSOffsetBlock AppendBlock(object oDocument, ref string sText, string sName, 
			ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent, string sLabel );
		

		bool HighlightExtended {get; set; }
	}
}

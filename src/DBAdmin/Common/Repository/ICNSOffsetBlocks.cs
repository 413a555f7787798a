/*
 * Declares a sorted, cloneable list of offset blocks. Its AddBlock overloads take an end offset
 * and a name, and optionally states, a parent and a label. Its lookups find the block for an
 * offset or the block before it, and a block's start and end offsets.
 */
using System;
using Quest.DBAdmin.Common.Sys;


namespace Quest.DBAdmin.Common.Repository
{
	public interface ICNSOffsetBlocks: ISortedListAdv, ICloneable
	{
		ICNSOffsetBlock AddBlock(int nEndOffset, string sName);
		ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock ioffsetblockParent);
		ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States, 
			ICNSOffsetBlock ioffsetblockParent);
		ICNSOffsetBlock AddBlock(int nEndOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States,
			ICNSOffsetBlock ioffsetblockParent, string sLabel);
		ICNSOffsetBlock AddBlock(ICNSOffsetBlock ioffsetblock);

		ICNSOffsetBlock GetBlockOfOffset(int nEndOffset);
		int GetStartOffsetOfValue(ICNSOffsetBlock ioffsetblock);
		int GetEndOffsetOfValue(ICNSOffsetBlock ioffsetblock);
		ICNSOffsetBlock GetPreviousBlock(int nEndOffset);
	}
}

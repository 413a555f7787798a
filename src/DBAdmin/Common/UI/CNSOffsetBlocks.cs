using Quest.DBAdmin.Common.Repository;
using Quest.DBAdmin.Common.Sys;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
	/// One text document block management.
	/// </summary>
	public class CNSOffsetBlocks : SortedListAdv, ICNSOffsetBlocks
	{
		//=====================================================================
		//  Block management region
		//=====================================================================

		/// <summary>
		/// Add a block.
		/// </summary>
		/// <param name="nEndOffset">
		/// The finish offset of the block from text start.
		/// </param>
		/// <param name="sName">
		/// The block name.
		/// </param>
		/// <returns>
		/// ICNSOffsetBlock | null(When the AddBlock method failed.) Or ICNSOffsetBlock instance already contains.
		/// </returns>
		public virtual ICNSOffsetBlock AddBlock( int nEndOffset, string sName )
		{
			return AddBlock( nEndOffset, sName, null );
		}

		/// <summary>
		/// Add a ICNSOffsetBlock instance.
		/// </summary>
		/// <param name="nEndOffset">
		/// The finish offset of the block from text start.
		/// </param>
		/// <param name="sName">
		/// The block name.
		/// </param>
		/// <param name="ioffsetblockParent">
		/// A ICNSOffsetBlock instance includes this.
		/// </param>
		/// <returns>
		/// ICNSOffsetBlock | null(When the AddBlock method failed.) Or ICNSOffsetBlock instance already contains.
		/// </returns>
		public virtual ICNSOffsetBlock AddBlock( int nEndOffset, string sName, ICNSOffsetBlock ioffsetblockParent )
		{
			return AddBlock( nEndOffset, sName, ICNSOffsetBlock_States.None, ioffsetblockParent );
		}

		/// <summary>
		/// Add a ICNSOffsetBlock instance.
		/// </summary>
		/// <param name="nEndOffset">
		/// The finish offset of the block from text start.
		/// </param>
		/// <param name="sName">
		/// The block name.
		/// </param>
		/// <param name="ioffsetblocks_States">
		/// State of the ICNSOffsetBlock.
		/// </param>
		/// <param name="ioffsetblockParent">
		/// A ICNSOffsetBlock instance includes this.
		/// </param>
		/// <returns>
		/// ICNSOffsetBlock | null(When the AddBlock method failed.) Or ICNSOffsetBlock instance already contains.
		/// </returns>
		public virtual ICNSOffsetBlock AddBlock( int nEndOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent )
		{
			return AddBlock( nEndOffset, sName, ioffsetblocks_States, ioffsetblockParent, string.Empty );
		}

		/// <summary>
		/// Add a ICNSOffsetBlock instance.
		/// </summary>
		/// <param name="nEndOffset">
		/// The finish offset of the block from text start.
		/// </param>
		/// <param name="sName">
		/// The block name.
		/// </param>
		/// <param name="ioffsetblocks_States">
		/// State of the ICNSOffsetBlock.
		/// </param>
		/// <param name="ioffsetblockParent">
		/// A ICNSOffsetBlock instance includes this.
		/// </param>
		/// <param name="sLabel">
		/// A Title name for combo.
		/// </param>
		/// <returns>
		/// ICNSOffsetBlock | null(When the AddBlock method failed.) Or ICNSOffsetBlock instance already contains.
		/// </returns>
		public virtual ICNSOffsetBlock AddBlock( int nEndOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel )
		{
			// End offsets are keys, so two blocks can never end at the same offset; a duplicate
			// gives null rather than an exception.
			if( ContainsKey( nEndOffset ) )
				return null;
			Add( nEndOffset, new CNSOffsetBlock( this, sName, ioffsetblocks_States, ioffsetblockParent, sLabel ) );
			return GetBlockOfOffset( nEndOffset );
		}


		/// <summary>
		/// Add a ICNSOffsetBlock instance.
		/// </summary>
		/// <param name="ioffsetblock">
		/// A ICNSOffsetBlock instance included.
		/// </param>
		/// <returns>
		/// ICNSOffsetBlock | null(When the AddBlock method failed.) Or ICNSOffsetBlock instance already contains.
		/// </returns>
		public virtual ICNSOffsetBlock AddBlock( ICNSOffsetBlock ioffsetblock )
		{
			// The block is keyed by its own end offset, which must be an int for GetBlockOfOffset.
			object oKey = ioffsetblock.GetEndOffset();
			if( ContainsKey( oKey ) )
				return null;
			Add( oKey, ioffsetblock );
			return GetBlockOfOffset( (int) oKey );
		}


		/// <summary>
		/// Get a ICNSOffsetBlock instance.
		/// </summary>
		/// <param name="nEndOffset">
		/// The finish offset of the ICNSOffsetBlock instance from text start.
		/// </param>
		/// <returns>
		/// ICNSOffsetBlock | null(When ICNSOffsetBlock that it is does not exist.) 
		/// </returns>
		public virtual ICNSOffsetBlock GetBlockOfOffset( int nEndOffset )
		{
			// An offset that is not a key gives null, because IndexOfKey returns -1 for it.
			int nIndex = IndexOfKey( nEndOffset );
			if( nIndex < 0 )
				return null;
			return (ICNSOffsetBlock) GetByIndex( nIndex );
		}


		/// <summary>
		/// Get a start offset of the ICNSOffsetBlock instance.
		/// </summary>
		/// <param name="ioffsetblock">
		/// The ICNSOffsetBlock instance included this collections.
		/// </param>
		/// <returns>
		/// 0 or Greater than or equal to |
		/// -1( When ICNSOffsetBlock that it is does not exist. ) 
		/// </returns>
		public virtual int GetStartOffsetOfValue( ICNSOffsetBlock ioffsetblock )
		{
			// A block starts one past the previous block's end; e.g. previous key 9 gives start
			// 10, and the first block starts at 0.
			int nIndex = IndexOfKey( KeyOfValue( ioffsetblock, 0 ) );
			if( nIndex == 0 )
				return 0;
			else if( nIndex > 0 )
				//  nIndex is ( start block's index + 1 )
				return (int) GetKey( -- nIndex ) + 1;  // converting end offset -> start offset
			else
				return -1;
		}


		/// <summary>
		/// Get a end offset of the ICNSOffsetBlock instance.
		/// </summary>
		/// <param name="ioffsetblock">
		/// The ICNSOffsetBlock instance included this collections.
		/// </param>
		/// <returns>
		/// 0 or Greater than or equal to |
		/// -1( When ICNSOffsetBlock that it is does not exist. ) 
		/// </returns>
		public virtual int GetEndOffsetOfValue( ICNSOffsetBlock ioffsetblock )
		{
			// Throws when the block is not in the list, as the null key cannot be cast to int.
			return (int) KeyOfValue( ioffsetblock, 0 );
		}


		/// <summary>
		/// Get a ICNSOffsetBlock instance of the ICNSOffsetBlock has a key before offset.
		/// </summary>
		/// <param name="nEndOffset">
		/// The finish offset of ICNSOffsetBlock instance from text start.
		/// </param>
		/// <returns>
		/// ICNSOffsetBlock | null( When ICNSOffsetBlock that it is does not exist. ) 
		/// </returns>
		public virtual ICNSOffsetBlock GetPreviousBlock( int nEndOffset )
		{
			int nIndex = IndexOfKey( nEndOffset );
			// An absent key or the first block has no predecessor, so null is returned.
			if( nIndex <= 0 )
				return null;
			return (ICNSOffsetBlock) GetByIndex( -- nIndex );
		}

	}
}

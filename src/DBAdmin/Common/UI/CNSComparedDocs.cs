using System;
using ActiproSoftware.SyntaxEditor;
using Quest.DBAdmin.Common.Sys;
using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{	
	/// <summary>
	/// Depends upon CNS.
	/// </summary>
	public class CNSComparedDocs : ComparedDocsSE, ICNSComparedDocs
	{	
		//\/\/\/\/\/ CONSTANTS \/\/\/\/\/

		//  Default CNSOffsetBlock.Name
		public const string c_sDefaultTextBlockName = "Default_AllTextBlock";


		//  Flag for extended highlight mode:
		//    Highlight  every diff portion.
		private bool m_bHighlightExtended;

		//  An end-offset-keyed CNSOffsetBlocks instance of the first text document.
		private ICNSOffsetBlocks m_ioffsetblocksBlocksFirst;
		//  Second text document equivalent of BlocksFirst
		private ICNSOffsetBlocks m_ioffsetblocksBlocksSecond;		
		//  Blocks of the first text document that take part in a correspondence,
		//    keyed by end offset.
		private ICNSOffsetBlocks m_ioffsetblocksCorrespondencesFirst;
		//  Blocks of the second text document that take part in a correspondence,
		//    keyed by end offset.
		private ICNSOffsetBlocks m_ioffsetblocksCorrespondencesSecond;

		
		//  Used in AddRegion() method only. Name of the region opened in the first text document.
		private string m_sOpeningRegionNameFirst = string.Empty;
		//  Ditto for the second text document.
		private string m_sOpeningRegionNameSecond = string.Empty;

		//  A newline region offset-keeping CNSOffsetBlocks instance of the first text document.
		private ICNSOffsetBlocks m_ioffsetblocksRegionsFirst;
		//  Second text document equivalent of RegionsFirst
		private ICNSOffsetBlocks m_ioffsetblocksRegionsSecond;

		//  Regions of the first text document that take part in a correspondence.
		private ICNSOffsetBlocks m_ioffsetblocksCorrespondRegsFirst;
		//  Second text document equivalent of CorrespondRegsFirst
		private ICNSOffsetBlocks m_ioffsetblocksCorrespondRegsSecond;


		public CNSComparedDocs(object docFirst, object docSecond) : this(docFirst, docSecond, 0) { }
		public CNSComparedDocs(object docFirst, object docSecond, int nInitLength) : base(docFirst, docSecond, nInitLength)
		{
			m_ioffsetblocksBlocksFirst						= new CNSOffsetBlocks();
			m_ioffsetblocksBlocksSecond						= new CNSOffsetBlocks();
			m_ioffsetblocksCorrespondencesFirst				= new CNSOffsetBlocks();
			m_ioffsetblocksCorrespondencesSecond			= new CNSOffsetBlocks();

			m_ioffsetblocksRegionsFirst						= new CNSOffsetBlocks();
			m_ioffsetblocksRegionsSecond					= new CNSOffsetBlocks();
			m_ioffsetblocksCorrespondRegsFirst				= new CNSOffsetBlocks();
			m_ioffsetblocksCorrespondRegsSecond				= new CNSOffsetBlocks();
		}


		/// <summary>
		/// Release the underlying resources.
		/// </summary>
		public override void Dispose()
		{
			Dispose( true );
		}


		/// <summary>
		/// Release the object resources to the underlying source.
		/// </summary>
		/// <param name="disposing">
		/// <value>When True, the underlying functionalities are notified about the destroy.</value>
		/// <value>When False, the object instance is released without a destructing notification.</value>
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				//  Release managed resources here.
				
				m_ioffsetblocksBlocksFirst.				Clear();
				m_ioffsetblocksBlocksSecond.			Clear();
				m_ioffsetblocksCorrespondencesFirst.	Clear();
				m_ioffsetblocksCorrespondencesSecond.	Clear();

				m_ioffsetblocksRegionsFirst.			Clear();
				m_ioffsetblocksRegionsSecond.			Clear();
				m_ioffsetblocksCorrespondRegsFirst.		Clear();
				m_ioffsetblocksCorrespondRegsSecond.	Clear();
			}
			
			base.Dispose( disposing );
		}


		//=====================================================================
		//  Block management region
		//=====================================================================

		/// <summary>
		/// First text-document block management
		/// </summary>
		public virtual ICNSOffsetBlocks BlocksFirst
		{
			get { return m_ioffsetblocksBlocksFirst; }
			set { m_ioffsetblocksBlocksFirst = value; }
		}

		/// <summary>
		/// Second text-document block management
		/// </summary>
		public virtual ICNSOffsetBlocks BlocksSecond
		{
			get { return m_ioffsetblocksBlocksSecond; }
			set { m_ioffsetblocksBlocksSecond = value; }
		}
		
		/// <summary>
		/// First-correspondence block management
		/// </summary>
		public virtual ICNSOffsetBlocks CorrespondencesFirst
		{
			get { return m_ioffsetblocksCorrespondencesFirst; }
			set { m_ioffsetblocksCorrespondencesFirst = value; }
		}

		/// <summary>
		/// Second-correspondence block management
		/// </summary>
		public virtual ICNSOffsetBlocks CorrespondencesSecond
		{
			get { return m_ioffsetblocksCorrespondencesSecond; }
			set { m_ioffsetblocksCorrespondencesSecond = value; }
		}


		public override bool SetText( object oDocument, string sText)
		{
			// Blocks and regions are cleared before the text changes so no offset from the old
			// text survives into the new one.
			ClearBlocks(oDocument);
			ClearRegions(oDocument);
			bool bSetText = base.SetText(oDocument, sText);
			int nLength = GetTextLength(oDocument);
			// An empty text gets no default block and reports failure even if the base set
			// succeeded.
			if (nLength <= 0)
				return false;
			// The default block ends at the last character, so its end offset is length - 1; e.g.
			// a 10-character text gives end offset 9.
			ICNSOffsetBlock iBlock = AddBlock(oDocument, c_sDefaultTextBlockName, nLength - 1, false, null);
			return bSetText && iBlock != null;
		}
		public override bool AddText(object oDocument, ref string sText)
		{
			// Appends through base.SetText, so the block and region lists kept by this class's
			// SetText are left untouched.
			return base.SetText(oDocument, base.GetText(oDocument) + sText );
		}
		
		/// <summary>
		/// Append blocks to both documents (include setting both documents' texts).
		/// </summary>
		/// <param name="sText1">First text</param>
		/// <param name="sText2">Second text</param>
		/// <param name="sName">Block name</param>
		/// <param name="ioffsetblocks_States1">State</param>
		/// <param name="ioffsetblocks_States2">State</param>
		/// <param name="ioffsetblockParent1">Parent block</param>
		/// <param name="ioffsetblockParent2">Parent block</param>
		/// <param name="sLabel1">Text for title</param>
		/// <param name="sLabel2">Text for title</param>
		/// <param name="ioffsetblock1">out block for the first text</param>
		/// <param name="ioffsetblock2">out block for the second text</param>
		/// <returns>true = success; false = fail</returns>
		public virtual bool AppendBlocks(ref string sText1, ref string sText2, String sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
			string sLabel1, string sLabel2,
			out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2 )
		{
			ioffsetblock1 = null;
			ioffsetblock2 = null;
			bool bIsNeedAddFirst = (sText1 != null) && (sText1.Length > 0);
			bool bIsNeedAddSecond = (sText2 != null) && (sText2.Length > 0);
			// When only one side has text, the flags that take a block into the correspondence
			// lists are dropped on both sides, so a one-sided block never enters them.
			if (!bIsNeedAddFirst || !bIsNeedAddSecond)
			{
				ioffsetblocks_States1 &= ~(ICNSOffsetBlock_States.Shrink | ICNSOffsetBlock_States.Observe | ICNSOffsetBlock_States.ObserveEnd);  //  No correspondence for a one-sided block
				ioffsetblocks_States2 &= ~(ICNSOffsetBlock_States.Shrink | ICNSOffsetBlock_States.Observe | ICNSOffsetBlock_States.ObserveEnd);
			}
			if (bIsNeedAddFirst)
				ioffsetblock1 = AppendBlock(this.DocFirst	, ref sText1, sName, ioffsetblocks_States1, ioffsetblockParent1, sLabel1);
			if (bIsNeedAddSecond)
				ioffsetblock2 = AppendBlock(this.DocSecond	, ref sText2, sName, ioffsetblocks_States2, ioffsetblockParent2, sLabel2);
			// With both sides present, success needs both blocks; with one side, that side's block
			// alone decides.
			if (bIsNeedAddFirst && bIsNeedAddSecond)
				return ioffsetblock1 != null && ioffsetblock2 != null;
			return (bIsNeedAddFirst  && ioffsetblock1 != null) || (bIsNeedAddSecond && ioffsetblock2 != null);
		}
        public virtual bool AppendBlocks(ref string sText1, ref string sText2, String sName, 
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
			out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2 )
        {

            return AppendBlocks(ref sText1, ref sText2, sName, ioffsetblocks_States1, ioffsetblocks_States2,
                ioffsetblockParent1, ioffsetblockParent2, string.Empty, string.Empty, out ioffsetblock1, out ioffsetblock2);
        }
        public virtual bool AppendBlocks(ref string sText1, ref string sText2, String sName,
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			string sLabel)
		{
			ICNSOffsetBlock ioffsetblock1, ioffsetblock2;
			return AppendBlocks(ref sText1, ref sText2, sName,
				ioffsetblocks_States1, ioffsetblocks_States2, null, null, sLabel, sLabel, out ioffsetblock1, out ioffsetblock2);
        }

		/// <summary>
		/// Append a block (include setting first doc's text)
		/// </summary>
		/// <param name="sText">first text</param>
		/// <param name="sName">Block name</param>
		/// <param name="ioffsetblocks_States">state</param>
		/// <param name="ioffsetblockParent">Parent block</param>
		/// <param name="sLabel">Text::Title</param>
		/// <returns>Returns the appended block of the first document.</returns>
		public virtual ICNSOffsetBlock AppendBlockFirst( ref string sText, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel )
		{
			return AppendBlock( DocFirst, ref sText, sName, ioffsetblocks_States, ioffsetblockParent, sLabel );
		}

		/// <summary>
		/// Append a block (include setting second doc's text)
		/// </summary>
		/// <param name="sText">second text</param>
		/// <param name="sName">Block name</param>
		/// <param name="ioffsetblocks_States">state</param>
		/// <param name="ioffsetblockParent">Parent block</param>
		/// <param name="sLabel">Text::Title</param>
		/// <returns>Returns the appended block of the second document.</returns>
		public virtual ICNSOffsetBlock AppendBlockSecond( ref string sText, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel )
		{
			return AppendBlock( DocSecond, ref sText, sName, ioffsetblocks_States, ioffsetblockParent, sLabel );
		}


		/// <summary>
		/// Append a block (include setting the document's text)
		/// </summary>
		/// <param name="sText">text</param>
		/// <param name="sName">Block name</param>
		/// <param name="ioffsetblocks_States">state</param>
		/// <param name="ioffsetblockParent">Parent block</param>
		/// <param name="sLabel">Text::Title</param>
		/// <returns></returns>
		public virtual ICNSOffsetBlock AppendBlock( object oDocument, ref string sText, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel )
		{
			ICNSOffsetBlocks iOffsetBlocks;
			ICNSOffsetBlocks iCorrespondencesBlocks;
			if( oDocument == DocSecond )
			{
				iOffsetBlocks = BlocksSecond;
				iCorrespondencesBlocks = CorrespondencesSecond;
			}
			else
			{
				iOffsetBlocks = BlocksFirst;
				iCorrespondencesBlocks = CorrespondencesFirst;
			}

			int nLengthBefore = GetTextLength( oDocument );
			// Length is measured the way the syntax editor counts it, which is what the stored
			// offsets must agree with.
			int nLengthAfter = nLengthBefore + SEDocumentAdv.GetStringLengthInSE( ref sText );
			if( nLengthAfter <= 0 )
				return null;
			// The region is recorded before the text is appended, using offsets computed from the
			// length before; e.g. length 100 plus a 20-character text gives the range 100..119.
			AddRegion(oDocument, nLengthBefore, nLengthAfter-1, sName, ioffsetblocks_States, ioffsetblockParent, sLabel);
			AddText( oDocument, ref sText );
			// Length is read again after appending, and the block key uses this actual length
			// rather than the earlier estimate.
			nLengthAfter = GetTextLength( oDocument );
			ICNSOffsetBlock iOffsetBlock = null;
			// Without the OffsetBlock flag only the region is recorded and null is returned.
			if ((ioffsetblocks_States & ICNSOffsetBlock_States.OffsetBlock) != 0)
			{
				// AddBlock returns null when the end offset is already a key, so appending an
				// empty text after an existing block fails here.
				iOffsetBlock = iOffsetBlocks.AddBlock( nLengthAfter-1, sName, ioffsetblocks_States, ioffsetblockParent );
				if( iOffsetBlock == null )
					return null;
				if( ( ioffsetblocks_States & ( ICNSOffsetBlock_States.Shrink | ICNSOffsetBlock_States.Observe | ICNSOffsetBlock_States.ObserveEnd ) ) != 0 )
					if( iCorrespondencesBlocks.AddBlock( iOffsetBlock ) == null )
						return null;
			}

			return iOffsetBlock;
 			
 		}


		/// <summary>
		/// Clears the text and the start offset .. offset block lists.
		/// </summary>
		public override void ClearText( object oDocument )
		{
			base.ClearText( oDocument );

			ClearBlocks( oDocument );
			ClearRegions( oDocument );
		}

		/// <summary>
		/// Clears the first document's offset block list.
		/// </summary>
		public virtual void ClearBlocksFirst()
		{
			ClearBlocks( DocFirst );
		}

		/// <summary>
		/// Clears the second document's offset block list.
		/// </summary>
		public virtual void ClearBlocksSecond()
		{
			ClearBlocks( DocSecond );
		}

		/// <summary>
		/// Clears the document's offset block list.
		/// </summary>
		public virtual void ClearBlocks( object oDocument )
		{
			if( oDocument == DocSecond )
			{
				if( m_ioffsetblocksBlocksSecond != null )
					m_ioffsetblocksBlocksSecond.Clear();
				if( m_ioffsetblocksCorrespondencesSecond != null )
					m_ioffsetblocksCorrespondencesSecond.Clear();
			}
			else
			{
				if( m_ioffsetblocksBlocksFirst != null )
					m_ioffsetblocksBlocksFirst.Clear();
				if( m_ioffsetblocksCorrespondencesFirst != null )
					m_ioffsetblocksCorrespondencesFirst.Clear();
			}
		}
		

		//=====================================================================
		//  Bool flag region
		//=====================================================================

		/// <summary>
		/// Is in extend highlight block mode?
		/// </summary>
		public virtual bool HighlightExtended
		{
			get { return m_bHighlightExtended;	}
			set { m_bHighlightExtended = value;	}
		}


		//=====================================================================
		//  Region getter/setter region
		//=====================================================================

		/// <summary>
		/// Newline region management for the first SEDocument
		/// </summary>
		public virtual ICNSOffsetBlocks RegionsFirst
		{
			get { return m_ioffsetblocksRegionsFirst; }
			set { m_ioffsetblocksRegionsFirst = value; }
		}


		/// <summary>
		/// Newline region management for the second SEDocument
		/// </summary>
		public virtual ICNSOffsetBlocks RegionsSecond
		{
			get { return m_ioffsetblocksRegionsSecond; }
			set { m_ioffsetblocksRegionsSecond = value; }
		}

		/// <summary>
		/// First-correspondence region management
		/// </summary>
		public virtual ICNSOffsetBlocks CorrespondRegsFirst
		{
			get { return m_ioffsetblocksCorrespondRegsFirst; }
			set { m_ioffsetblocksCorrespondRegsFirst = value; }
		}

		/// <summary>
		/// Second-correspondence region management
		/// </summary>
		public virtual ICNSOffsetBlocks CorrespondRegsSecond
		{
			get { return m_ioffsetblocksCorrespondRegsSecond; }
			set { m_ioffsetblocksCorrespondRegsSecond = value; }
		}


		/// <summary>
		/// Sets both newline region offsets of the documents.
		/// </summary>
		/// <returns>
		/// False	ICNSOffsetBlock.AddBlock returned false.
		/// True	Otherwise.
		/// </returns>
		public virtual bool AddRegions(
			int nStartOffset1, int nStopOffset1, int nStartOffset2, int nStopOffset2,
			String sName,
			ICNSOffsetBlock_States ioffsetblocks_States1, ICNSOffsetBlock_States ioffsetblocks_States2,
			ICNSOffsetBlock ioffsetblockParent1, ICNSOffsetBlock ioffsetblockParent2,
			string sLabel1, string sLabel2,
			out ICNSOffsetBlock ioffsetblock1, out ICNSOffsetBlock ioffsetblock2 )
		{
			ioffsetblock1 = null;
			ioffsetblock2 = null;
			// A stop offset of zero or less means that side is skipped.
			bool bIsNeedAddFirst = (nStopOffset1 > 0);
			bool bIsNeedAddSecond = (nStopOffset2 > 0);
			if (!bIsNeedAddFirst || !bIsNeedAddSecond)
			{
				ioffsetblocks_States1 &= ~(ICNSOffsetBlock_States.Shrink | ICNSOffsetBlock_States.Observe | ICNSOffsetBlock_States.ObserveEnd);  //  No correspondence for a one-sided region
				ioffsetblocks_States2 &= ~(ICNSOffsetBlock_States.Shrink | ICNSOffsetBlock_States.Observe | ICNSOffsetBlock_States.ObserveEnd);
			}
			if(bIsNeedAddFirst)
				ioffsetblock1 = AddRegion(this.DocFirst, nStartOffset1, nStopOffset1, sName, ioffsetblocks_States1, ioffsetblockParent1, sLabel1);
			if(bIsNeedAddSecond)
				ioffsetblock2 = AddRegion(this.DocSecond, nStartOffset2, nStopOffset2, sName, ioffsetblocks_States2, ioffsetblockParent2, sLabel2);
			if (bIsNeedAddFirst && bIsNeedAddSecond)
				return ioffsetblock1 != null && ioffsetblock2 != null;
			return (bIsNeedAddFirst  && ioffsetblock1 != null) || (bIsNeedAddSecond && ioffsetblock2 != null);
		}


		/// <summary>
		/// Sets the first-document's region offset, ease of use.
		/// </summary>
		/// <returns>
		/// This depends upon the ICNSOffsetBlock.AddBlock's return value.
		/// </returns>
		public virtual ICNSOffsetBlock AddRegionFirst( int nStartOffset, int nStopOffset, String sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel )
		{
			return AddRegion( DocFirst, nStartOffset, nStopOffset, sName, ioffsetblocks_States, ioffsetblockParent, sLabel );
		}

		/// <summary>
		/// Sets the second-document's region offset, ease of use.
		/// </summary>
		/// <returns>
		/// This depends upon the ICNSOffsetBlock.AddBlock's return value.
		/// </returns>
		public virtual ICNSOffsetBlock AddRegionSecond( int nStartOffset, int nStopOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel )
		{
			return AddRegion( DocSecond, nStartOffset, nStopOffset, sName, ioffsetblocks_States, ioffsetblockParent, sLabel );
		}


		/// <summary>
		/// Sets the specified region offset of the document.
		/// </summary>
		/// <returns>
		/// This depends upon the ICNSOffsetBlock.AddBlock's return value.
		/// </returns>
		public virtual ICNSOffsetBlock AddRegion( object oDocument, int nStartOffset, int nStopOffset, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel )
		{
			ICNSOffsetBlocks iRegions;
			ICNSOffsetBlocks iCorrespondRegs;
			if( oDocument == DocSecond )
			{
				iRegions = RegionsSecond;
				iCorrespondRegs = CorrespondRegsSecond;
			}
			else
			{
				iRegions = RegionsFirst;
				iCorrespondRegs = CorrespondRegsFirst;
			}

			ICNSOffsetBlock iOffsetBlock = null;
			// Only calls carrying the Region flag record anything; others return null.
			if( ( ioffsetblocks_States & ICNSOffsetBlock_States.Region ) == ICNSOffsetBlock_States.None )
				return null;
			if( ( ioffsetblocks_States & ICNSOffsetBlock_States.StartOffset ) != ICNSOffsetBlock_States.None )
			{
				// StopOffset is removed so the opening entry is stored as a start marker only.
				ICNSOffsetBlock_States ioffsetblocks_StatesTmp = ( ioffsetblocks_States & ~ICNSOffsetBlock_States.StopOffset );  //  remove
				iOffsetBlock = iRegions.AddBlock( nStartOffset, sName, ioffsetblocks_StatesTmp, ioffsetblockParent, sLabel );
				// The opening name is remembered even when AddBlock failed, so a later stop call
				// can still close it.
				if( oDocument == DocSecond )
					m_sOpeningRegionNameSecond = sName;
				else
					m_sOpeningRegionNameFirst = sName;
				if( iOffsetBlock != null &&
					( ( ioffsetblocks_States & ( ICNSOffsetBlock_States.Shrink | ICNSOffsetBlock_States.Observe | ICNSOffsetBlock_States.ObserveEnd ) ) != 0 ) )
					iCorrespondRegs.AddBlock( iOffsetBlock );
			}
			if( ( ioffsetblocks_States & ICNSOffsetBlock_States.StopOffset ) != ICNSOffsetBlock_States.None )
			{
				// A stop is recorded only while a region is open on that document; otherwise
				// nothing is added and the start result, if any, is returned.
				if( ( oDocument == DocSecond &&  m_sOpeningRegionNameSecond != string.Empty )  ||
					( oDocument != DocSecond &&  m_sOpeningRegionNameFirst != string.Empty ) )
				{
					ICNSOffsetBlock_States ioffsetblocks_StatesTmp = ( ioffsetblocks_States & ~ICNSOffsetBlock_States.StartOffset );  //  remove
					// The closing entry takes the name of the open region, not sName, so start and
					// stop pair by name.
					iOffsetBlock = iRegions.AddBlock(
						nStopOffset, oDocument == DocSecond ? m_sOpeningRegionNameSecond : m_sOpeningRegionNameFirst, ioffsetblocks_StatesTmp,
						ioffsetblockParent, sLabel );
					if( iOffsetBlock != null )
					{
						// The open name is cleared only after the stop entry was stored, so a
						// failed stop leaves the region open.
						if( oDocument == DocSecond )
							m_sOpeningRegionNameSecond = string.Empty;
						else
							m_sOpeningRegionNameFirst = string.Empty;
						if( ( ioffsetblocks_States & ( ICNSOffsetBlock_States.Shrink | ICNSOffsetBlock_States.Observe | ICNSOffsetBlock_States.ObserveEnd ) ) != 0 )
							iCorrespondRegs.AddBlock( iOffsetBlock );
					}
				}
			}			
			return iOffsetBlock;
		}


		/// <summary>
		/// Clears the start offset .. offset block lists.
		/// </summary>
		public virtual void ClearRegionsFirst()
		{
			ClearRegions( DocFirst );
		}

		/// <summary>
		/// Clears the start offset .. offset block lists.
		/// </summary>
		public virtual void ClearRegionsSecond()
		{
			ClearRegions( DocSecond );
		}

		/// <summary>
		/// Clears the start offset .. offset block lists.
		/// </summary>
		public virtual void ClearRegions( object oDocument )
		{
			if( oDocument == DocSecond )
			{
				// The open region name is reset as well, so a region left open before clearing
				// cannot be closed against new text.
				m_sOpeningRegionNameSecond = string.Empty;
				if (m_ioffsetblocksRegionsSecond != null)
					m_ioffsetblocksRegionsSecond.Clear();
				if (m_ioffsetblocksCorrespondRegsSecond != null)
					m_ioffsetblocksCorrespondRegsSecond.Clear();
			}
			else
			{
				m_sOpeningRegionNameFirst = string.Empty;
				if (m_ioffsetblocksRegionsFirst != null)
					m_ioffsetblocksRegionsFirst.Clear();
				if (m_ioffsetblocksCorrespondRegsFirst != null)
					m_ioffsetblocksCorrespondRegsFirst.Clear();
			}
		}	

		private ICNSOffsetBlock AddBlock(object oDocument, string sName, int nEndOffset, bool bHasCorrespondBlock, ICNSOffsetBlock ioffsetblockParent )
		{
			ICNSOffsetBlocks iOffsetBlocks;
			ICNSOffsetBlocks iCorrespondencesBlocks;
			if( oDocument == DocSecond )
			{
				iOffsetBlocks = BlocksSecond;
				// The correspondence list taken here is the other document's, unlike AppendBlock,
				// which uses the same document's list.
				iCorrespondencesBlocks = CorrespondencesFirst;
			}
			else
			{
				iOffsetBlocks = BlocksFirst;
				iCorrespondencesBlocks = CorrespondencesSecond;
			}
 
			ICNSOffsetBlock iCorrespondBlock;

			// Returns null when a block already ends at nEndOffset.
			iCorrespondBlock = iOffsetBlocks.AddBlock( nEndOffset, sName, ioffsetblockParent );
			if( iCorrespondBlock == null )
				return null;
			if( bHasCorrespondBlock &&
				iCorrespondencesBlocks.AddBlock( iCorrespondBlock ) == null )
				return null;

			return iCorrespondBlock;
		}

	}
}

using System;

using ActiproSoftware.SyntaxEditor;
using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
	/// Represents a language are considering Advanced Region Comparision
	/// </summary>
	public class DynamicOutliningSyntaxLanguageAdv : BaseDynamicOutliningSyntaxLanguage
	{
		#region Private Fields - Declarations
		private SEDocumentAdv m_sedocadvCurDoc = null;
		#endregion - Private Fields - Declarations

		public DynamicOutliningSyntaxLanguageAdv()
			: base()
		{
		}

		public DynamicOutliningSyntaxLanguageAdv(string key, bool secure)
			: base(key, secure)
		{
		}

		/// <summary>
		/// The base class result takes priority. Only when it reports no action is the next token
		/// checked against the compared regions. The start flag is checked before the stop flag,
		/// and the region name is the key that pairs a start with its end.
		/// </summary>
		public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
		{
			outliningKey = null;
			tokenAction = OutliningNodeAction.None;
			base.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);

			if (tokenAction == OutliningNodeAction.None)
			{
				IToken t = tokenStream.Peek();
				ICNSOffsetBlock region = GetRegion(t);
				if (region != null)
				{
					if ((region.States & ICNSOffsetBlock_States.StartOffset) != 0)
					{
						outliningKey = region.Name;
						tokenAction = OutliningNodeAction.Start;
					}
					else if ((region.States & ICNSOffsetBlock_States.StopOffset) != 0)
					{
						outliningKey = region.Name;
						tokenAction = OutliningNodeAction.End;
					}
				}
			}
		}

		/// <summary>
		/// Default behaviour for each node - region label is label of the corresponding
		/// ICNSOffsetBlock.
		/// </summary>
		/// <param name="node"> outlining node.</param>
		public override void SetOutliningNodeCollapsedText(OutliningNode node)
		{
			// The base collapsed text is kept. The region label fills in only when that text is
			// empty and a region starts exactly at the node's start offset.
			base.SetOutliningNodeCollapsedText(node);
			if (String.IsNullOrEmpty(node.CollapsedText) == true)
			{
				ICNSOffsetBlock region = GetRegion(node.Document, node.StartOffset);
				if (region != null)
				{
					node.CollapsedText = region.Label;
				}
			}
		}

		public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
		{
			// The current document is set only for the length of the base call, so the token
			// overload of GetRegion can see it. The finally block clears it even when the base
			// call throws. A document that is not an SEDocumentAdv gives no regions.
			m_sedocadvCurDoc = document as SEDocumentAdv;
			try
			{
				try
				{
					base.PerformAutomaticOutlining(document, parseTextRange);
				}
				catch
				{
					throw;
				}

			}
			finally
			{
				m_sedocadvCurDoc = null;
			}

			// The returned range ends one character before the parse end, capped at the last
			// character and never before the start. With a document length of 100, the range
			// 10..120 gives 10..99, 10..50 gives 10..49, and 10..10 stays 10..10.
			int iEndOffset = (parseTextRange.EndOffset > document.Length) ? document.Length - 1 : parseTextRange.EndOffset - 1;
			if (iEndOffset < parseTextRange.StartOffset)
				iEndOffset = parseTextRange.StartOffset;
			return new TextRange(parseTextRange.StartOffset, iEndOffset);
		}

		/// <summary>
		/// Gets a specific region considering current document.
		/// </summary>
		/// <param name="token">Potentially, region start or end token.</param>
		/// <returns>Region, if specified token is its boundary, otherwise - null.</returns>
		private ICNSOffsetBlock GetRegion(IToken token)
		{
			ICNSOffsetBlock ret = null;
			//try get region info, using document data for outlining
			if (m_sedocadvCurDoc != null && m_sedocadvCurDoc.ComparedDocs != null)
			{
				// The second document of a compared pair uses RegionsSecond; any other document
				// uses RegionsFirst.
				ICNSOffsetBlocks regions = (m_sedocadvCurDoc.ComparedDocs.DocSecond == m_sedocadvCurDoc) ? m_sedocadvCurDoc.ComparedDocs.RegionsSecond : m_sedocadvCurDoc.ComparedDocs.RegionsFirst;
				if (regions.Count > 0)
				{
					if (regions.Contains(token.StartOffset))
					{
						ret = (ICNSOffsetBlock)regions[token.StartOffset];
					}
					else
					{
						// -(r + 1) maps a result of -3 to index 2. That region is kept only when
						// the token ends past the region's end offset.
						int i = regions.Search(-1, -1, token.StartOffset);
						i = -(++i);
						// An index equal to Count is past the last region, so the result is null.
						if (i < regions.Count)
						{
							ret = (ICNSOffsetBlock)regions.GetByIndex(i);
							if (token.EndOffset <= ret.GetEndOffset())
							{
								ret = null;
							}
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Gets a specific region considering specific document.
		/// </summary>
		/// <param name="doc">Document to take the regions from.</param>
		/// <param name="nStartOffset">Potentially, region start offset.</param>
		/// <returns>Region, if it starts at specified offset, otherwise - null.</returns>
		private ICNSOffsetBlock GetRegion(ActiproSoftware.SyntaxEditor.Document doc, int nStartOffset)
		{
			// Only an exact match on the start offset is found here; this overload does no search.
			ICNSOffsetBlock ret = null;
			//try get region info, using document data for outlining
			SEDocumentAdv dc = doc as SEDocumentAdv;
			if (dc != null)
			{
				ICNSComparedDocs dcs = dc.ComparedDocs;
				if (dcs != null)
				{
					ICNSOffsetBlocks regions = (dcs.DocSecond == dc) ? dcs.RegionsSecond : dcs.RegionsFirst;
					if (regions.Count > 0)
					{
						if (regions.Contains(nStartOffset))
						{
							ret = (ICNSOffsetBlock)regions[nStartOffset];
						}
					}
				}
			}
			return ret;
		}
	}
}

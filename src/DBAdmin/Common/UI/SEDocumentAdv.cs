using System;
using System.Text;
using ActiproSoftware.SyntaxEditor;
using Quest.DBAdmin.Common.Repository;
using System.Drawing;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
	/// Extend BaseSEDocument implementation to support Actipro Editor
	/// </summary>
	public class SEDocumentAdv : BaseSEDocument, ITextDocument
	{
		#region Member vars
		/// <summary>
		/// A default layer for various span indicator (error marking, markers for empty objects, highlighted index checks).
		/// </summary>
		public const string SpanIndicatorDefaultLayerKey = "SEDocumentAdv SpanIndicators";
		// by default the document is bounded to the "current" opened comparison result
		protected ICNSComparedDocs		m_icnscompareddocs = null;

		// cache to support UpdateLock in a more efficient way
		// for usual length documents 1024 length is an optimum
		System.Text.StringBuilder		m_sbuilderCashe = null;
		/// <summary>
		/// Minimum capacity used whenever the update cache is created or reset.
		/// </summary>
		int								m_nInitCashLength = 0;

		/// <summary>
		/// Nesting depth of BeginUpdate. The cache is active only while this is positive.
		/// </summary>
		int								m_nUpdateLockCount = 0;
		#endregion // Member vars

		#region Constructors
		public SEDocumentAdv() : this((Document)null)
		{
		}

		public SEDocumentAdv(Document doc) : this(doc, 1024)
		{
		}

		public SEDocumentAdv(Document doc, int nInitLength)
		{
			m_nInitCashLength = nInitLength;
		}
		#endregion // Constructors

		#region Class data member access
		/// <summary>
		/// Compared documents the document is bound to
		/// </summary>
		public ICNSComparedDocs ComparedDocs
		{
			get
			{
				return m_icnscompareddocs;
			}
			set
			{
				m_icnscompareddocs = value;	
			}
		}
		#endregion // Class data member access

		#region Public interface
		/// <summary>
		/// Calculate a length of a string as if it was SE object
		/// </summary>
		public static int GetStringLengthInSE(ref string sText)
		{
			// Different length because SE counts one char '\r' instead of a string '\n\n' (2 chars in the string)
			int			nNewLines = 0;
			// Each '\r' is counted once, so "a\r\nb" has a length of 4 as a string and 3 in the
			// document.
			for (int i = sText.Length; --i >= 0; )
				if (sText[i] == '\r')
					++nNewLines;

			return sText.Length - nNewLines;
		}
		/// <summary>
		/// Calculate a length of a string as if it was SE object
		/// </summary>
		public static int GetStringLengthInSE(string sText)
		{
			return GetStringLengthInSE(ref sText);
		}

		/// <summary>
		/// Shifts an offset toward the nShift offset inside one line.
		/// If nShift moves the offset to another line, the offset will be placed at the end (line termination characters <CR><LF> excluded) or at the beginning of the line. 
		/// If 0 or negative then absolute value of the shift is used correspondingly from the end or the beginning of the line.
		/// </summary>
		/// <param name="doc">A document to work on</param>
		/// <param name="nOffset">An initial offset.</param>
		/// <param name="nShift">A shift. Might be positive or negative.
		/// If 0 or negative then absolute value of the shift is used correspondingly from the end or the beginning of the line.</param>
		public static int ShiftOffsetInLine(Document doc, int nOffset, int nShift)
		{
			DocumentLine		line = doc.Lines[doc.OffsetToPosition(nOffset).Line];

			// Offsets at or past EndOffset are clamped to EndOffset - 1, which keeps the result
			// out of the next line. Offsets before the line start are clamped to StartOffset.
			if (line.EndOffset <= nOffset + nShift)
				return line.EndOffset - 1;
			else if (line.StartOffset > nOffset + nShift)
				return line.StartOffset;
			else
				return nOffset + nShift;
		}

		/// <summary>
		/// Offset for a token in a line.
		/// 1) For first lines the CurrentOffset or beginning of the first token is returned.
		/// 2) For last lines the StartOffset or end of the last token is returned.
		/// 3) For lines inside the token the beginning of the line is returned.
		/// Returns the start offset, or the end offset if the start is not before it
		/// </summary>
		/// <param name="doc">A document to work on</param>
		/// <param name="token">A token to work with.</param>
		/// <param name="nLineIndex">A line index for the token we are interested in.</param>
		/// <param name="nStart"> Returned token start offset.</param>
		/// <param name="nEnd"> Returned token end offset.</param>
		/// <returns>Returns the start offset, or the end offset if the start is not before it</returns>
		public static int GetTokenOffsetInLine(Document doc, IToken token, int nLineIndex, out int nStart, out int nEnd)
		{
			nStart = nEnd = -1;

			// 1) For first lines the CurrentOffset or beginning of the first token is returned.
			// 2) For last lines the StartOffset or end of the last token is returned.
			// 3) For lines inside the token the beginning of the line is returned.
			nStart = nLineIndex == doc.OffsetToPosition(token.StartOffset).Line ? 
					 token.StartOffset : 
					 doc.Lines[nLineIndex].StartOffset;
			// The document-end token has no characters, so its start offset also serves as its
			// end. For every other token the end is inclusive, which is EndOffset - 1.
			if (token.IsDocumentEnd)
				nEnd = token.StartOffset;
			else
				nEnd = nLineIndex == doc.OffsetToPosition(token.EndOffset - 1).Line ? 
						token.EndOffset - 1 : 
						doc.Lines[nLineIndex].EndOffset - 1;
			// When a line holds only the tail of the token, or the token is empty, the start can
			// reach or pass the end, and the end is returned.
			if (nStart >= nEnd) 
				return nEnd;
			return nStart;
		}
		/// <summary>
		/// Find an index of a non-whitespace token.
		/// Returns an index of non-whitespace token for a given token. Return -1 if it's a whitespace token.
		/// </summary>
		public static int GetNonWhitespaceTokenIndex(Document doc, int nOffset)
		{
			return GetNonWhitespaceTokenIndex(doc, GetNonWhitespaceTokenAtOffset(doc, nOffset));
		}
		/// <summary>
		/// Find an index of a non-whitespace token.
		/// Returns an index of non-whitespace token for a given token. Return -1 if it's a whitespace token.
		/// </summary>
		public int GetNonWhitespaceTokenIndex(int nOffset)
		{
			return GetNonWhitespaceTokenIndex(this, nOffset);
		}
		/// <summary>
		/// Find an index of a non-whitespace token at a given offset.
		/// Returns an index of non-whitespace token for a given token. Return -1 if it's a whitespace token.
		/// </summary>
		public static int GetNonWhitespaceTokenIndex(Document doc, int nOffset, out IToken token)
		{
			token = GetNonWhitespaceTokenAtOffset(doc, nOffset);
			return GetNonWhitespaceTokenIndex(doc, token);
		}
		/// <summary>
		/// Find an index of a non-whitespace token at a given offset.
		/// Returns an index of non-whitespace token for a given token. Return -1 if it's a whitespace token.
		/// </summary>
		public int GetNonWhitespaceTokenIndex(int nOffset, out IToken token)
		{
			return GetNonWhitespaceTokenIndex(this, nOffset, out token);
		}
		/// <summary>
		/// Find an index of a non-whitespace token.
		/// Returns an index of non-whitespace token for a given token. Return -1 if it's a whitespace token.
		/// </summary>
		public static int GetNonWhitespaceTokenIndex(Document doc, IToken token)
		{
			if (token.IsWhitespace)
				return -1;
			// Loop from the beginning of the stream
			TokenStream		tokenStream = doc.GetTokenStream(0);
			int				nTokenIndex = -1;
			IToken			tokenCurrent;
			while (!(tokenCurrent = tokenStream.Read()).IsDocumentEnd)
			{
				if (!tokenCurrent.IsWhitespace)
				{
					++nTokenIndex;
					// Tokens are matched by their bounds and not by reference, so an equal token
					// taken from another read still matches.
					if (tokenCurrent.StartOffset == token.StartOffset && tokenCurrent.EndOffset == token.EndOffset)
						return nTokenIndex;	// found
					else if (tokenCurrent.StartOffset >= token.StartOffset || tokenCurrent.EndOffset >= token.EndOffset)
						return int.MinValue;// something weird happened - to avoid infinitive looping return an error
				}
			}
			// The document-end token is counted as one more non-whitespace token after all real
			// ones, which matches GetNonWhitespaceTokensCount.
			if (token.IsDocumentEnd)
				return ++nTokenIndex; // Document last token always like a non-whitespace token
			return int.MinValue;		// something weird happened - to avoid infinitive looping return an error
		}
		/// <summary>
		/// Find an index of a non-whitespace token.
		/// Returns an index of non-whitespace token for a given token. Return -1 if it's a whitespace.
		/// </summary>
		public int GetNonWhitespaceTokenIndex(IToken token)
		{
			return GetNonWhitespaceTokenIndex(this, token);
		}

		/// <summary>
		/// Finds a non-whitespace token for a given token index
		/// </summary>
		public static IToken GetNonWhitespaceToken(Document doc, int nTokenIndex)
		{
			// Loop from the beginning of the stream
			TokenStream		tokenStream = doc.GetTokenStream(0);
			int				nCurrentIndex = -1;
			IToken			tokenCurrent;
			while (!(tokenCurrent = tokenStream.Read()).IsDocumentEnd)
			{
				if (!tokenCurrent.IsWhitespace)
				{
					// matching indexes
					++nCurrentIndex;
					if (nCurrentIndex == nTokenIndex)
						return tokenCurrent;
				}
			}
			// last "non-whitespace" token
			++nCurrentIndex;
			if (nCurrentIndex == nTokenIndex)
				return tokenCurrent;
			return null;
		}
		/// <summary>
		/// Finds a non-whitespace token for a given token index
		/// </summary>
		public IToken GetNonWhitespaceToken(int nTokenIndex)
		{
			return GetNonWhitespaceToken(this, nTokenIndex);
		}

		/// <summary>
		/// Finds a non-whitespace token for a given offset
		/// </summary>
		public static IToken GetNonWhitespaceTokenAtOffset(Document doc, int nOffset)
		{
			int			tokenIndex = doc.Tokens.IndexOf(nOffset);
			IToken		token;
			// The loop never passes the document-end token, so the result is either a
			// non-whitespace token or that end token. It is never null.
			while (!(token = doc.Tokens[tokenIndex++]).IsDocumentEnd)
				if (!token.IsWhitespace)
					break;
			return token;
		}
		/// <summary>
		/// Finds a non-whitespace token for a given offset
		/// </summary>
		public IToken GetNonWhitespaceTokenAtOffset(int nOffset)
		{
			return GetNonWhitespaceTokenAtOffset(this, nOffset);
		}

		/// <summary>
		/// Finds a previous non-whitespace token for a given offset
		/// </summary>
		public static IToken GetNonWhitespaceTokenAtOffsetPrev(Document doc, int nOffset)
		{
			int			tokenIndex = doc.Tokens.IndexOf(nOffset);
			IToken		token = null;
			while (--tokenIndex >= 0)
			{
				token = doc.Tokens[tokenIndex];
				if (!token.IsWhitespace)
					break;
			}
			// If the loop runs out without finding a non-whitespace token before the offset, the
			// result is null and not a whitespace token.
			if (tokenIndex < 0)
				return null;
			return token;
		}
		/// <summary>
		/// Finds a previous non-whitespace token for a given offset
		/// </summary>
		public IToken GetNonWhitespaceTokenAtOffsetPrev(int nOffset)
		{
			return GetNonWhitespaceTokenAtOffsetPrev(this, nOffset);
		}

		/// <summary>
		/// Calculate a number of non-whitespace tokens in a SE document. Document end is included, which gives us at least 1 token in the document.
		/// </summary>
		public static int GetNonWhitespaceTokensCount(Document doc)
		{
			// Loop from the beginning of the stream
			TokenStream		tokenStream = doc.GetTokenStream(0);
			IToken			tokenCurrent;
			int				nTokensCount = 0;
			while (!(tokenCurrent = tokenStream.Read()).IsDocumentEnd)
				if (!tokenCurrent.IsWhitespace)
					++nTokensCount;
			// Document last token always like a non-whitespace token
			return ++nTokensCount;
		}
		/// <summary>
		/// Calculate a number of non-whitespace tokens in a SE document. Document end is included, which gives us at least 1 token in the document.
		/// </summary>
		public int GetNonWhitespaceTokensCount()
		{
			return GetNonWhitespaceTokensCount(this);
		}

		/// <summary>
		/// Trims a block of document with a given bounds. Returns the length of the trimmed block.
		/// </summary>
		public static int GetTrimBlock(Document doc, int nStart, int nEnd, out int nTrimmedStart, out int nTrimmedEnd)
		{
			int tokenIndex = doc.Tokens.IndexOf(nEnd);
			IToken token = null;
			// The scan walks back from the token at nEnd to find the last non-whitespace token
			// that ends after nStart.
			while (tokenIndex >= 0)
			{
				token = doc.Tokens[tokenIndex--];
				if (token.EndOffset <= nStart || !token.IsWhitespace)
					break;
			}
			// A range that is all whitespace, or that has no tokens before it, trims to an empty
			// block at nStart.
			if (token == null || token.IsWhitespace || token.EndOffset <= nStart)
			{
				nTrimmedStart = nTrimmedEnd = nStart;
				return 0;
			}
			// nTrimmedEnd is inclusive. It is clamped to nEnd when the token runs past the range.
			nTrimmedEnd = token.EndOffset <= nEnd ? token.EndOffset - 1 : nEnd;
			tokenIndex = doc.Tokens.IndexOf(nStart);
			// The scan walks forward from nStart to the first non-whitespace token that starts at
			// or before nTrimmedEnd.
			while ((token = doc.Tokens[tokenIndex++]).StartOffset <= nTrimmedEnd)
				if (!token.IsWhitespace)
					break;
			if (token.StartOffset > nTrimmedEnd)
			{
				nTrimmedStart = nTrimmedEnd;
				return 0;
			}
			// A token that begins before nStart is clipped to nStart, so the result always stays
			// inside the given range.
			nTrimmedStart = token.StartOffset > nStart ? token.StartOffset : nStart;

			// The bounds are inclusive, so trimmed offsets 5 to 9 give a length of 5.
			return nTrimmedEnd - nTrimmedStart + 1;
		}

		/// <summary>
		/// Highlights document lines with a given back color
		/// </summary>
		public static void HighlightLines(Document doc, int nLineStart, int nLineStop, Color colorBack)
		{
			DocumentLineCollection	lines = doc.Lines;
			// Sanity check
			if (nLineStart < 0)
				nLineStart = 0;
			// A negative or out-of-range stop line means the last line.
			if (nLineStop < 0 || nLineStop >= lines.Count)
				nLineStop = lines.Count - 1;

			for (int n = nLineStart; n <= nLineStop; ++n)
				HighlightLine(lines[n], doc, colorBack);
		}
		/// <summary>
		/// Highlights document lines with a given back color
		/// </summary>
		public void HighlightLines(int nLineStart, int nLineStop, Color colorBack)
		{
			HighlightLines(this, nLineStart, nLineStop, colorBack);
		}
		/// <summary>
		/// Highlights document lines with a given back color
		/// </summary>
		public static void HighlightLines(Document doc, int nOffsetStart, int nOffsetStop, Color colorBack, bool bFullLinesOnly)
		{
			// bFullLinesOnly is not read here. Offsets are turned into whole lines.
			HighlightLines(doc, doc.OffsetToPosition(nOffsetStart).Line, doc.OffsetToPosition(nOffsetStop).Line, colorBack);
		}
		/// <summary>
		/// Highlights document lines with a given back color
		/// </summary>
		public void HighlightLines(int nOffsetStart, int nOffsetStop, Color colorBack, bool bFullLinesOnly)
		{
			HighlightLines(this, nOffsetStart, nOffsetStop, colorBack, bFullLinesOnly);
		}

		/// <summary>
		/// Highlights all document lines with a given back color
		/// </summary>
		public static void HighlightAllLines(Document doc, Color colorBack)
		{
			foreach(DocumentLine line in doc.Lines)
				HighlightLine(line, doc, colorBack);
		}
		/// <summary>
		/// Highlights all document lines with a given back color
		/// </summary>
		public void HighlightAllLines(Color colorBack)
		{
			HighlightAllLines(this, colorBack);
		}
		/// <summary>
		/// Resets the back color of all document lines to the window color
		/// </summary>
		public static void ClearAllHighlightLines(Document doc)
		{
			foreach(DocumentLine line in doc.Lines)
				line.BackColor = SystemColors.Window;
		}
		/// <summary>
		/// Resets the back color of all document lines to the window color
		/// </summary>
		public void ClearAllHighlightLines()
		{
			ClearAllHighlightLines(this);
		}

		/// <summary>
		/// Add a span indicator to a given range. It won't be added if it overlaps with already existing indicator.
		/// Layer properties (like a key, display order) is interpreted only once when added. Like add first 2, add 1, add 3 => or 2,1,3 or 3,1,2 (keyed layers),
		/// doesn't matter which add is called first.
		/// </summary>
		public static void AddSpanIndicator
		( Document document, 
		  string layerKey, 
		  int layerDisplayPriority,
		  SpanIndicator indicator, 
		  TextRange textRange
		)
		{
			// Ignore empty indicators.
			if (textRange.AbsoluteLength == 0)
				return;

			// Get the layer and create it if it doesn't exist.
			SpanIndicatorLayer layer =	document.SpanIndicatorLayers[layerKey];
			if (layer == null)
			{
				layer = new SpanIndicatorLayer(layerKey, layerDisplayPriority);
				document.SpanIndicatorLayers.Add(layer);
			}
			// ActiproSoftware.SyntaxEditor.AlreadyExistsException is thrown if earlier added indicator overlaps or equals to one we try to add
			// It usually happens when we add an indicator to a given text range second time on following on scrolling events.
			// So, we have to check for overlapping indicators before add anything.
			if (layer.OverlapsWith(textRange))
				return;

			// Add indicator - are we in the text ranges of the document?
			if (textRange.StartOffset >= document.Length)
			{	// maybe it's an empty line with EOL in MAC way - try to underline this(last) char
				// A range that starts at or after the end of the document is moved back to the
				// last character, so something is still marked.
				textRange = new TextRange(document.Length - 1, textRange.EndOffset);
			}
			if (textRange.EndOffset > document.Length)
			{
				textRange = new TextRange(textRange.StartOffset, document.Length);
			}
			layer.Add(indicator, textRange);
		}
		/// <summary>
		/// Add a span indicator to a given range. It won't be added if it overlaps with already existing indicator.
		/// </summary>
		public void AddSpanIndicator
		( SpanIndicator indicator, 
		  TextRange textRange
		)
		{
			// Display priority 1900 is used only when the default layer is first created. After
			// that the existing layer keeps its priority.
			AddSpanIndicator(this, SpanIndicatorDefaultLayerKey, 1900, indicator, textRange);
		}
		/// <summary>
		/// Clears all span indicator layers in the document
		/// </summary>
		public static void ClearAllSpanIdicators(Document document)
		{
			document.SpanIndicatorLayers.Clear();
		}
		/// <summary>
		/// Clears a span indicator in the document. As we can't remove a single item, it clears the whole layer.
		/// </summary>
		public static void ClearSpanIdicators(Document document, string layerKey, string sName)
		{
			if (string.IsNullOrEmpty(layerKey))
				layerKey = SpanIndicatorDefaultLayerKey;
			// Remove the layer - unfortunately no way to remove the indicator alone.
			SpanIndicatorLayer layer =	document.SpanIndicatorLayers[layerKey];
			// A missing layer is ignored.
			if (layer != null)
				layer.Clear(sName);
		}
		/// <summary>
		/// Clears all added span indicator layers in the document
		/// </summary>
		public void ClearAllSpanIdicators()
		{
			ClearAllSpanIdicators(this);
		}
		/// <summary>
		/// Clears a span indicator in the document. As we can't remove a single item, it clears the whole layer.
		/// </summary>
		public void ClearSpanIdicators(string sName)
		{
			ClearSpanIdicators(this, SpanIndicatorDefaultLayerKey, sName);
		}
		#endregion // Public interface

		#region ITextDocument Members

		public virtual ITextDocument Document
		{
			get
			{
				return this;
			}
		}
		/// <summary>
		/// Update lock count for the documen.t Basically means a number of BeginUpdate calls without corresponding EndUpdate calls
		/// </summary>
		public virtual int UpdateLockCount
		{
			get
			{
				return m_nUpdateLockCount;
			}
		}
		/// <summary>
		/// Calculates a text length like a string consisting of [\r]\n characters has actually at least [\r]\n\r\n length.
		/// </summary>
		public virtual int GetTextLength()
		{
			// While locked, the length comes from the cache and is counted the way the editor
			// counts it.
			if (UpdateLockCount <= 0)
				return base.Length;
			else
			{
				string	sCashe = m_sbuilderCashe.ToString();
				return GetStringLengthInSE(ref sCashe);
			}
		}
		/// <summary>
		/// Returns a document text
		/// </summary>
		public virtual string GetText()
		{
			if (UpdateLockCount <= 0)
				return base.Text;
			else
				return m_sbuilderCashe.ToString();
		}
		/// <summary>
		/// Sets a document text
		/// </summary>
		public virtual bool SetText(string sText)
		{
			return SetText(ref sText);
		}
		/// <summary>
		/// Sets a document text
		/// </summary>
		public virtual bool SetText(ref string sText)
		{
			if (UpdateLockCount <= 0)
				base.Text = sText;
			else
			{
				// The document is left untouched until the outermost EndUpdate.
				// Avoid "up borders" - reset text to as if new cache created + have at least minimum cache length
				int		nBorder = base.Length;
				// Keep the capacity at least as large as the larger of the current document length
				// and the initial cache length, and never below an already grown cache. For
				// example, capacity 512, length 3000 and initial 1024 give 3000. Capacity 4096,
				// length 3000 and initial 1024 give 4096.
				int		nNewCacheLength = m_sbuilderCashe.Capacity > nBorder ? (m_sbuilderCashe.Capacity > m_nInitCashLength ? m_sbuilderCashe.Capacity : m_nInitCashLength) : (nBorder > m_nInitCashLength ? nBorder : m_nInitCashLength);
				m_sbuilderCashe = new StringBuilder(sText, nNewCacheLength);
			}
			return true;
		}
		/// <summary>
		/// Adds a text to a document
		/// </summary>
		public virtual bool AddText(string sText)
		{
			return AddText(ref sText);
		}
		/// <summary>
		/// Adds a text to a document
		/// </summary>
		public virtual bool AddText(ref string sText)
		{
			// Without a lock the whole text is rebuilt and reassigned on each call.
			if (UpdateLockCount <= 0)
				SetText(GetText() + sText);
			else
				m_sbuilderCashe.Append(sText);
			return true;
		}
		/// <summary>
		/// Clear document text
		/// </summary>
		public virtual void ClearText()
		{
		}
		/// <summary>
		/// Begins an update operation on a document
		/// </summary>
		public virtual int BeginUpdate()
		{
			// when used nested, cache works only on the first pair of BeginUpdate-EndUpdate 
			if (m_nUpdateLockCount == 0)
			{
				// to avoid push borders - at least the length of text, at least cashe minimum length
				int		nBorder = GetTextLength();
				int		nNewCacheLength = nBorder > m_nInitCashLength ? nBorder : m_nInitCashLength;
				// A cache that has already grown keeps its larger capacity for the next batch.
				if (m_sbuilderCashe != null && m_sbuilderCashe.Capacity > nNewCacheLength)
					nNewCacheLength = m_sbuilderCashe.Capacity;

				// The cache starts with the current text, so AddText calls made under the lock
				// append to the existing content and GetText returns the whole text while the lock
				// is held. GetTextLength is read before the lock count rises, so it measures the
				// document itself and not a cache.
				m_sbuilderCashe = new StringBuilder(GetText(), nNewCacheLength);
			}
			return ++m_nUpdateLockCount;
}
		/// <summary>
		/// Ends an update operation on a document
		/// </summary>
		public virtual int EndUpdate()
		{
			// when used nested, cache works only on the first pair of BeginUpdate-EndUpdate 
			--m_nUpdateLockCount;
			// A count that falls below zero is treated as unlocked, and the flush then runs on
			// every extra call.
			if (UpdateLockCount <= 0)
			{
				// The cache holds the whole text: the replacement set under the lock, or the
				// document text the lock started with plus the added text. Either overwrites the
				// document.
				SetText(m_sbuilderCashe.ToString());
				// The cache is dropped only after the lock count has reached zero, because GetText
				// and GetTextLength read it whenever the count is positive.
				m_sbuilderCashe = null;
			}
			return UpdateLockCount;
		}
		#endregion // ITextDocument Members

        /// <summary>
        /// Highlights single syntax docline with a given back color
        /// </summary>
        static private void HighlightLine(DocumentLine docline, Document doc, Color colorBack)
        {
            // Empty lines keep their current background colour.
            if (!SEDocumentLine.IsEmpty(docline, doc))
                docline.BackColor = colorBack;
        }
 }
}

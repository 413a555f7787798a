// Stand-in for the editor component's text document: text, lines, tokens, span indicators and outlining.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ActiproSoftware.ComponentModel
{
	public enum DefaultableBoolean
	{
		Default,
		True,
		False
	}
}

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>
	/// A range of offsets; EndOffset is exclusive.
	/// </summary>
	public struct TextRange
	{
		private int m_start;
		private int m_end;

		public TextRange(int startOffset, int endOffset)
		{
			m_start = startOffset;
			m_end = endOffset;
		}

		public int StartOffset { get { return m_start; } }
		public int EndOffset { get { return m_end; } }
		public int AbsoluteLength { get { return Math.Abs(m_end - m_start); } }

		internal int Min { get { return Math.Min(m_start, m_end); } }
		internal int Max { get { return Math.Max(m_start, m_end); } }
	}

	/// <summary>
	/// A line index and a character index within that line.
	/// </summary>
	public struct Position
	{
		private int m_line;
		private int m_character;

		public Position(int line, int character)
		{
			m_line = line;
			m_character = character;
		}

		public int Line { get { return m_line; } }
		public int Character { get { return m_character; } }
	}

	public class DocumentModificationEventArgs : EventArgs
	{
		private Document m_document;

		public DocumentModificationEventArgs(Document document)
		{
			m_document = document;
		}

		public Document Document { get { return m_document; } }
	}

	/// <summary>
	/// One line of the document. EndOffset is the offset of the line break (or the document end),
	/// so the line's text is StartOffset .. EndOffset - 1.
	/// </summary>
	public class DocumentLine
	{
		private Document m_document;
		private int m_start;
		private int m_end;
		private Color m_backColor = Color.Empty;

		internal DocumentLine(Document document, int startOffset, int endOffset)
		{
			m_document = document;
			m_start = startOffset;
			m_end = endOffset;
		}

		public int StartOffset { get { return m_start; } }
		public int EndOffset { get { return m_end; } }
		public int Length { get { return m_end - m_start; } }

		/// <summary>
		/// Background of the whole line; Color.Empty means the editor's own background.
		/// </summary>
		public Color BackColor
		{
			get { return m_backColor; }
			set
			{
				if (m_backColor != value)
				{
					m_backColor = value;
					m_document.NotifyDisplayChanged();
				}
			}
		}
	}

	public class DocumentLineCollection : IEnumerable
	{
		private List<DocumentLine> m_lines = new List<DocumentLine>();

		internal DocumentLineCollection(Document document, string text)
		{
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\n')
				{
					m_lines.Add(new DocumentLine(document, start, i));
					start = i + 1;
				}
			}
			m_lines.Add(new DocumentLine(document, start, text.Length));
		}

		public int Count { get { return m_lines.Count; } }

		public DocumentLine this[int index] { get { return m_lines[index]; } }

		/// <summary>
		/// Index of the line holding the offset; a line break belongs to the line it ends.
		/// </summary>
		public int IndexOf(int offset)
		{
			int lo = 0, hi = m_lines.Count - 1;
			while (lo < hi)
			{
				int mid = (lo + hi + 1) / 2;
				if (m_lines[mid].StartOffset <= offset)
					lo = mid;
				else
					hi = mid - 1;
			}
			return lo;
		}

		public IEnumerator GetEnumerator()
		{
			return m_lines.GetEnumerator();
		}
	}

	public interface IToken
	{
		int StartOffset { get; }
		int EndOffset { get; }
		int Length { get; }
		/// <summary>
		/// Lexical kind, also the key of the language style the token is drawn with.
		/// </summary>
		string Key { get; }
		bool IsWhitespace { get; }
		bool IsDocumentEnd { get; }
	}

	internal class Token : IToken
	{
		private int m_start;
		private int m_end;
		private string m_key;

		public const string WhitespaceKey = "Whitespace";
		public const string DocumentEndKey = "DocumentEnd";

		public Token(int start, int end, string key)
		{
			m_start = start;
			m_end = end;
			m_key = key;
		}

		public int StartOffset { get { return m_start; } }
		public int EndOffset { get { return m_end; } }
		public int Length { get { return m_end - m_start; } }
		public string Key { get { return m_key; } }
		public bool IsWhitespace { get { return m_key == WhitespaceKey; } }
		public bool IsDocumentEnd { get { return m_key == DocumentEndKey; } }
	}

	/// <summary>
	/// The tokens of the whole document, always closed by an empty document-end token.
	/// </summary>
	public class TokenCollection
	{
		private List<Token> m_tokens;

		internal TokenCollection(List<Token> tokens, int documentLength)
		{
			m_tokens = tokens;
			m_tokens.Add(new Token(documentLength, documentLength, Token.DocumentEndKey));
		}

		public int Count { get { return m_tokens.Count; } }

		public IToken this[int index] { get { return m_tokens[index]; } }

		/// <summary>
		/// Index of the token holding the offset; offsets at or past the end give the
		/// document-end token.
		/// </summary>
		public int IndexOf(int offset)
		{
			int lo = 0, hi = m_tokens.Count - 1;
			while (lo < hi)
			{
				int mid = (lo + hi + 1) / 2;
				if (m_tokens[mid].StartOffset <= offset)
					lo = mid;
				else
					hi = mid - 1;
			}
			// Empty tokens never hold an offset; the document-end token is the only one.
			return lo;
		}
	}

	/// <summary>
	/// Reads the document's tokens in order. Read stays on the document-end token once it is reached.
	/// </summary>
	public class TokenStream
	{
		private Document m_document;
		private TokenCollection m_tokens;
		private int m_index;

		internal TokenStream(Document document, int tokenIndex)
		{
			m_document = document;
			m_tokens = document.Tokens;
			m_index = Math.Max(0, Math.Min(tokenIndex, m_tokens.Count - 1));
		}

		public Document Document { get { return m_document; } }

		/// <summary>
		/// Offset of the next token to read; setting it moves to the token holding that offset.
		/// </summary>
		public int Position
		{
			get { return m_tokens[m_index].StartOffset; }
			set { m_index = m_tokens.IndexOf(value); }
		}

		public IToken Peek()
		{
			return m_tokens[m_index];
		}

		public IToken Read()
		{
			IToken token = m_tokens[m_index];
			if (m_index < m_tokens.Count - 1)
				m_index++;
			return token;
		}
	}

	/// <summary>
	/// A text document tokenized with its language. Line breaks are stored as a single '\n'.
	/// </summary>
	public class Document
	{
		private string m_text = string.Empty;
		private DocumentLineCollection m_lines;
		private TokenCollection m_tokens;
		private SyntaxLanguage m_language = SyntaxLanguage.PlainText;
		private bool m_readOnly;
		private SpanIndicatorLayerCollection m_layers;
		private OutliningManager m_outlining;

		internal event EventHandler TextChanged;
		internal event EventHandler DisplayChanged;

		public Document()
		{
			m_lines = new DocumentLineCollection(this, m_text);
			m_layers = new SpanIndicatorLayerCollection(this);
			m_outlining = new OutliningManager(this);
		}

		/// <summary>
		/// The text; "\r\n" and a lone '\r' are stored as '\n'. Setting it works on a read-only
		/// document too: ReadOnly only stops typing in the editor.
		/// </summary>
		public string Text
		{
			get { return m_text; }
			set
			{
				string text = value ?? string.Empty;
				if (text.IndexOf('\r') >= 0)
					text = text.Replace("\r\n", "\n").Replace('\r', '\n');
				m_text = text;
				m_lines = new DocumentLineCollection(this, m_text);
				m_tokens = null;
				m_outlining.Update();
				if (TextChanged != null)
					TextChanged(this, EventArgs.Empty);
			}
		}

		public int Length { get { return m_text.Length; } }

		public DocumentLineCollection Lines { get { return m_lines; } }

		public bool ReadOnly
		{
			get { return m_readOnly; }
			set { m_readOnly = value; }
		}

		public SyntaxLanguage Language
		{
			get { return m_language; }
			set
			{
				m_language = value ?? SyntaxLanguage.PlainText;
				m_tokens = null;
				m_outlining.Update();
				NotifyDisplayChanged();
			}
		}

		public TokenCollection Tokens
		{
			get
			{
				if (m_tokens == null)
					m_tokens = new TokenCollection(m_language.Tokenize(m_text), m_text.Length);
				return m_tokens;
			}
		}

		public SpanIndicatorLayerCollection SpanIndicatorLayers { get { return m_layers; } }

		public OutliningManager Outlining { get { return m_outlining; } }

		public TokenStream GetTokenStream(int tokenIndex)
		{
			return new TokenStream(this, tokenIndex);
		}

		public string GetTokenText(IToken token)
		{
			return m_text.Substring(token.StartOffset, token.Length);
		}

		public Position OffsetToPosition(int offset)
		{
			offset = Math.Max(0, Math.Min(offset, m_text.Length));
			int line = m_lines.IndexOf(offset);
			return new Position(line, offset - m_lines[line].StartOffset);
		}

		internal int PositionToOffset(int line, int character)
		{
			line = Math.Max(0, Math.Min(line, m_lines.Count - 1));
			DocumentLine docLine = m_lines[line];
			return docLine.StartOffset + Math.Max(0, Math.Min(character, docLine.Length));
		}

		/// <summary>
		/// Replaces a range of text (used by typing in the editor).
		/// </summary>
		internal void Replace(int offset, int length, string text)
		{
			Text = m_text.Substring(0, offset) + text + m_text.Substring(offset + length);
		}

		internal void NotifyDisplayChanged()
		{
			if (DisplayChanged != null)
				DisplayChanged(this, EventArgs.Empty);
		}
	}
}

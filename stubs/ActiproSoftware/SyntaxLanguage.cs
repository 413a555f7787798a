// Stand-in for the editor component's syntax languages: a table-driven tokenizer and per-kind styles.
using System;
using System.Collections.Generic;
using System.Drawing;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
	public enum HighlightingStyleLineStyle
	{
		None,
		Normalized
	}

	/// <summary>
	/// How one kind of text is drawn. Empty colours and Default flags leave the editor's own look.
	/// </summary>
	public class HighlightingStyle
	{
		private string m_key;
		private string m_name;
		private Color m_foreColor;
		private Color m_backColor;
		private DefaultableBoolean m_bold;
		private DefaultableBoolean m_italic;
		private HighlightingStyleLineStyle m_underline;

		public HighlightingStyle(string key, string name, Color foreColor, Color backColor,
			DefaultableBoolean bold, DefaultableBoolean italic, HighlightingStyleLineStyle underline)
		{
			m_key = key;
			m_name = name;
			m_foreColor = foreColor;
			m_backColor = backColor;
			m_bold = bold;
			m_italic = italic;
			m_underline = underline;
		}

		public string Key { get { return m_key; } }
		public string Name { get { return m_name; } }
		public Color ForeColor { get { return m_foreColor; } }
		public Color BackColor { get { return m_backColor; } }
		public DefaultableBoolean Bold { get { return m_bold; } }
		public DefaultableBoolean Italic { get { return m_italic; } }
		public HighlightingStyleLineStyle UnderlineStyle { get { return m_underline; } }
	}

	/// <summary>
	/// A delimited piece of text: a comment, a string or a quoted name. A null End runs to the end
	/// of the line. Escape, when set, keeps the following character inside the span; an Escape equal
	/// to End means a doubled End stands for itself (as in 'it''s').
	/// </summary>
	internal class SpanRule
	{
		public string Start;
		public string End;
		public string Escape;
		public string StyleKey;
	}

	/// <summary>
	/// A language: how text is cut into tokens and which style each kind of token gets.
	/// </summary>
	public class SyntaxLanguage
	{
		internal const string DefaultKey = "Default";
		internal const string IdentifierKey = "Identifier";
		internal const string NumberKey = "Number";
		internal const string OperatorKey = "Operator";

		private static SyntaxLanguage s_plainText;

		private string m_key;
		private bool m_caseSensitive;
		private string m_wordChars = string.Empty;
		private List<SpanRule> m_spans = new List<SpanRule>();
		private Dictionary<string, string> m_keywords = new Dictionary<string, string>(StringComparer.Ordinal);
		private List<string> m_operators = new List<string>();
		private Dictionary<string, HighlightingStyle> m_styles = new Dictionary<string, HighlightingStyle>(StringComparer.OrdinalIgnoreCase);

		protected SyntaxLanguage(string key)
		{
			m_key = key;
		}

		/// <summary>
		/// Plain text: words, numbers and single punctuation characters, all in the default colour.
		/// </summary>
		public static SyntaxLanguage PlainText
		{
			get
			{
				if (s_plainText == null)
					s_plainText = new SyntaxLanguage("Plain Text");
				return s_plainText;
			}
		}

		public string Key
		{
			get { return m_key; }
			internal set { m_key = value; }
		}

		internal bool CaseSensitive
		{
			get { return m_caseSensitive; }
			set
			{
				m_caseSensitive = value;
				m_keywords = new Dictionary<string, string>(m_keywords,
					value ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
			}
		}

		internal string WordChars
		{
			get { return m_wordChars; }
			set { m_wordChars = value ?? string.Empty; }
		}

		internal void AddSpan(SpanRule rule)
		{
			// Longer openings first, so N'..' wins over '..' and <!-- over <.
			int i = 0;
			while (i < m_spans.Count && m_spans[i].Start.Length >= rule.Start.Length)
				i++;
			m_spans.Insert(i, rule);
		}

		internal void AddKeyword(string word, string styleKey)
		{
			m_keywords[word] = styleKey;
		}

		internal void AddOperator(string op)
		{
			int i = 0;
			while (i < m_operators.Count && m_operators[i].Length >= op.Length)
				i++;
			m_operators.Insert(i, op);
		}

		internal void AddStyle(HighlightingStyle style)
		{
			m_styles[style.Key] = style;
		}

		internal HighlightingStyle GetStyle(string key)
		{
			HighlightingStyle style;
			return (key != null && m_styles.TryGetValue(key, out style)) ? style : null;
		}

		private bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || m_wordChars.IndexOf(c) >= 0;
		}

		private bool At(string text, int i, string s)
		{
			return i + s.Length <= text.Length && string.Compare(text, i, s, 0, s.Length,
				m_caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) == 0;
		}

		/// <summary>
		/// Cuts the text into tokens that cover it without gaps.
		/// </summary>
		internal List<Token> Tokenize(string text)
		{
			List<Token> tokens = new List<Token>();
			int n = text.Length;
			int i = 0;
			while (i < n)
			{
				int start = i;
				char c = text[i];
				if (char.IsWhiteSpace(c))
				{
					while (i < n && char.IsWhiteSpace(text[i]))
						i++;
					tokens.Add(new Token(start, i, Token.WhitespaceKey));
					continue;
				}
				SpanRule span = null;
				foreach (SpanRule rule in m_spans)
				{
					if (At(text, i, rule.Start))
					{
						span = rule;
						break;
					}
				}
				if (span != null)
				{
					i = SpanEnd(text, i + span.Start.Length, span);
					tokens.Add(new Token(start, i, span.StyleKey));
					continue;
				}
				if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(text[i + 1])))
				{
					while (i < n && (char.IsLetterOrDigit(text[i]) || text[i] == '.' || text[i] == '_'))
						i++;
					tokens.Add(new Token(start, i, NumberKey));
					continue;
				}
				if (IsWordChar(c))
				{
					while (i < n && IsWordChar(text[i]))
						i++;
					string styleKey;
					if (!m_keywords.TryGetValue(text.Substring(start, i - start), out styleKey))
						styleKey = IdentifierKey;
					tokens.Add(new Token(start, i, styleKey));
					continue;
				}
				string op = null;
				foreach (string o in m_operators)
				{
					if (At(text, i, o))
					{
						op = o;
						break;
					}
				}
				if (op != null)
				{
					i += op.Length;
					tokens.Add(new Token(start, i, OperatorKey));
				}
				else
				{
					i++;
					tokens.Add(new Token(start, i, DefaultKey));
				}
			}
			return tokens;
		}

		private int SpanEnd(string text, int i, SpanRule span)
		{
			int n = text.Length;
			if (span.End == null)
			{
				while (i < n && text[i] != '\n')
					i++;
				return i;
			}
			while (i < n)
			{
				if (span.Escape != null && span.Escape == span.End)
				{
					if (At(text, i, span.End))
					{
						if (At(text, i + span.End.Length, span.End))
						{
							i += 2 * span.End.Length;
							continue;
						}
						return i + span.End.Length;
					}
				}
				else
				{
					if (span.Escape != null && At(text, i, span.Escape))
					{
						i = Math.Min(n, i + span.Escape.Length + 1);
						continue;
					}
					if (At(text, i, span.End))
						return i + span.End.Length;
				}
				i++;
			}
			return n;
		}
	}

	/// <summary>
	/// Languages by key. Adding a language whose key is already there replaces it.
	/// </summary>
	public class SyntaxLanguageCollection
	{
		private List<SyntaxLanguage> m_languages = new List<SyntaxLanguage>();

		protected int AddCore(SyntaxLanguage language)
		{
			int index = IndexOf(language.Key);
			if (index >= 0)
			{
				m_languages[index] = language;
				return index;
			}
			m_languages.Add(language);
			return m_languages.Count - 1;
		}

		public bool Contains(string key)
		{
			return IndexOf(key) >= 0;
		}

		public SyntaxLanguage this[string key]
		{
			get
			{
				int index = IndexOf(key);
				return index >= 0 ? m_languages[index] : null;
			}
		}

		private int IndexOf(string key)
		{
			for (int i = 0; i < m_languages.Count; i++)
				if (string.Equals(m_languages[i].Key, key, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}
	}
}

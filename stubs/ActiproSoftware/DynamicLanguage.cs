// Stand-in for the editor component's XML-defined ("dynamic") languages and their outlining.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Xml;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace ActiproSoftware.SyntaxEditor
{
	public enum OutliningMode
	{
		None,
		Automatic
	}

	public enum OutliningNodeAction
	{
		None,
		Start,
		End
	}

	/// <summary>
	/// A foldable piece of the document, from the token that opens it to the token that closes it.
	/// </summary>
	public class OutliningNode
	{
		private Document m_document;
		private string m_key;
		private int m_start;
		private int m_end;
		private string m_collapsedText;
		private bool m_expanded = true;
		private List<OutliningNode> m_children = new List<OutliningNode>();

		internal OutliningNode(Document document, string key, int startOffset)
		{
			m_document = document;
			m_key = key;
			m_start = startOffset;
			m_end = document.Length;
		}

		public Document Document { get { return m_document; } }
		public string Key { get { return m_key; } }
		public int StartOffset { get { return m_start; } }

		public int EndOffset
		{
			get { return m_end; }
			internal set { m_end = value; }
		}

		public string CollapsedText
		{
			get { return m_collapsedText; }
			set { m_collapsedText = value; }
		}

		public bool Expanded
		{
			get { return m_expanded; }
			set { m_expanded = value; }
		}

		internal List<OutliningNode> Children { get { return m_children; } }

		public void CollapseDescendants()
		{
			foreach (OutliningNode child in m_children)
			{
				child.Expanded = false;
				child.CollapseDescendants();
			}
		}
	}

	/// <summary>
	/// Keeps the document's outlining tree. In Automatic mode the tree is rebuilt by the language
	/// whenever the text or the language changes.
	/// </summary>
	public class OutliningManager
	{
		private Document m_document;
		private OutliningMode m_mode = OutliningMode.None;
		private OutliningNode m_root;

		internal OutliningManager(Document document)
		{
			m_document = document;
			m_root = new OutliningNode(document, null, 0);
		}

		public OutliningMode Mode
		{
			get { return m_mode; }
			set
			{
				if (m_mode != value)
				{
					m_mode = value;
					Update();
				}
			}
		}

		public OutliningNode RootNode { get { return m_root; } }

		internal void Update()
		{
			m_root = new OutliningNode(m_document, null, 0);
			DynamicOutliningSyntaxLanguage language = m_document.Language as DynamicOutliningSyntaxLanguage;
			if (m_mode == OutliningMode.Automatic && language != null)
				language.PerformAutomaticOutlining(m_document, new TextRange(0, m_document.Length));
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>
	/// A language read from an XML definition:
	/// <code>
	/// &lt;SyntaxLanguage Key="SQL (General)" CaseSensitive="false" WordChars="@#$" Class="optional.Type.Name"&gt;
	///   &lt;Style Key="Keyword" ForeColor="Blue" BackColor="" Bold="false" Italic="false" Underline="false"/&gt;
	///   &lt;Span Start="--" Style="Comment"/&gt;                      (no End: runs to the end of the line)
	///   &lt;Span Start="/*" End="*/" Style="Comment"/&gt;
	///   &lt;Span Start="'" End="'" Escape="'" Style="String"/&gt;
	///   &lt;Keywords Style="Keyword"&gt;SELECT FROM WHERE ...&lt;/Keywords&gt;
	///   &lt;Operators&gt;+ - * / = &amp;lt;&amp;gt; ...&lt;/Operators&gt;
	/// &lt;/SyntaxLanguage&gt;
	/// </code>
	/// Tokens are whitespace, spans, numbers (Number), words (their keyword list's style, or
	/// Identifier), listed operators (Operator) and other single characters (Default). Class names a
	/// language type, found in any loaded assembly, with a (string key, bool secure) constructor.
	/// </summary>
	public class DynamicSyntaxLanguage : SyntaxLanguage
	{
		public DynamicSyntaxLanguage() : base(string.Empty)
		{
		}

		/// <summary>
		/// secure is accepted for compatibility; definitions are plain XML.
		/// </summary>
		public DynamicSyntaxLanguage(string key, bool secure) : base(key)
		{
		}

		/// <summary>
		/// Reads a definition. The key is for encrypted definitions; only plain ones (0) exist here.
		/// </summary>
		public static DynamicSyntaxLanguage LoadFromXml(Stream stream, int encryptionKey)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			if (encryptionKey != 0)
				throw new ArgumentException("Only unencrypted language definitions are supported.", "encryptionKey");
			XmlDocument xml = new XmlDocument();
			xml.Load(stream);
			XmlElement root = xml.DocumentElement;
			string key = root.GetAttribute("Key");
			string className = root.GetAttribute("Class");
			DynamicSyntaxLanguage language = className.Length == 0
				? new DynamicSyntaxLanguage(key, false)
				: (DynamicSyntaxLanguage)Activator.CreateInstance(FindType(className), key, false);
			language.Key = key;
			language.CaseSensitive = root.GetAttribute("CaseSensitive") == "true";
			language.WordChars = root.GetAttribute("WordChars");
			foreach (XmlNode node in root.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null)
					continue;
				switch (e.Name)
				{
					case "Style":
						language.AddStyle(new HighlightingStyle(e.GetAttribute("Key"), e.GetAttribute("Key"),
							ReadColor(e, "ForeColor"), ReadColor(e, "BackColor"),
							ReadFlag(e, "Bold"), ReadFlag(e, "Italic"),
							e.GetAttribute("Underline") == "true" ? HighlightingStyleLineStyle.Normalized : HighlightingStyleLineStyle.None));
						break;
					case "Span":
						SpanRule rule = new SpanRule();
						rule.Start = e.GetAttribute("Start");
						rule.End = e.HasAttribute("End") ? e.GetAttribute("End") : null;
						rule.Escape = e.HasAttribute("Escape") ? e.GetAttribute("Escape") : null;
						rule.StyleKey = e.GetAttribute("Style");
						language.AddSpan(rule);
						break;
					case "Keywords":
						foreach (string word in Words(e.InnerText))
							language.AddKeyword(word, e.GetAttribute("Style"));
						break;
					case "Operators":
						foreach (string op in Words(e.InnerText))
							language.AddOperator(op);
						break;
				}
			}
			return language;
		}

		private static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(name, false);
				if (type != null)
					return type;
			}
			throw new TypeLoadException("Language class not found: " + name);
		}

		private static string[] Words(string text)
		{
			return text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static Color ReadColor(XmlElement e, string name)
		{
			string value = e.GetAttribute(name);
			return value.Length == 0 ? Color.Empty : ColorTranslator.FromHtml(value);
		}

		private static DefaultableBoolean ReadFlag(XmlElement e, string name)
		{
			string value = e.GetAttribute(name);
			if (value == "true")
				return DefaultableBoolean.True;
			if (value == "false")
				return DefaultableBoolean.False;
			return DefaultableBoolean.Default;
		}
	}

	/// <summary>
	/// A dynamic language that builds the document's outlining tree from the actions that
	/// GetTokenOutliningAction reports for each token.
	/// </summary>
	public class DynamicOutliningSyntaxLanguage : DynamicSyntaxLanguage
	{
		public DynamicOutliningSyntaxLanguage()
		{
		}

		public DynamicOutliningSyntaxLanguage(string key, bool secure) : base(key, secure)
		{
		}

		/// <summary>
		/// Tells whether the next token of the stream (Peek) opens or closes a node, and its key.
		/// This language has no outlining rules of its own, so every token gets None.
		/// </summary>
		public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
		{
			tokenAction = OutliningNodeAction.None;
		}

		/// <summary>
		/// Sets the text shown for a collapsed node. This language gives nodes no text of their own.
		/// </summary>
		public virtual void SetOutliningNodeCollapsedText(OutliningNode node)
		{
		}

		/// <summary>
		/// Rebuilds the outlining tree of the document over the tokens of the range. An End closes
		/// the innermost open node with the same key; nodes left open run to the document end.
		/// </summary>
		public virtual TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
		{
			OutliningNode root = document.Outlining.RootNode;
			root.Children.Clear();
			List<OutliningNode> open = new List<OutliningNode>();
			TokenStream stream = document.GetTokenStream(document.Tokens.IndexOf(parseTextRange.Min));
			while (true)
			{
				IToken token = stream.Peek();
				if (token.IsDocumentEnd || token.StartOffset >= parseTextRange.Max)
					break;
				string key = null;
				OutliningNodeAction action = OutliningNodeAction.None;
				GetTokenOutliningAction(stream, ref key, ref action);
				stream.Position = token.StartOffset;
				stream.Read();
				if (action == OutliningNodeAction.Start)
				{
					OutliningNode node = new OutliningNode(document, key, token.StartOffset);
					(open.Count > 0 ? open[open.Count - 1] : root).Children.Add(node);
					open.Add(node);
				}
				else if (action == OutliningNodeAction.End)
				{
					for (int i = open.Count - 1; i >= 0; i--)
					{
						if (open[i].Key == key)
						{
							open[i].EndOffset = token.EndOffset;
							SetOutliningNodeCollapsedText(open[i]);
							open.RemoveRange(i, open.Count - i);
							break;
						}
					}
				}
			}
			foreach (OutliningNode node in open)
				SetOutliningNodeCollapsedText(node);
			return new TextRange(parseTextRange.Min, parseTextRange.Max);
		}
	}
}

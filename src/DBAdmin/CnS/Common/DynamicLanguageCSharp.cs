using ActiproSoftware.SyntaxEditor;
using Quest.DBAdmin.Common.UI;

namespace Quest.DBAdmin.CnS.Common
{
	/// <summary>
	/// C# language whose outlining follows { } blocks and #region ... #endregion, on top of the
	/// compared-region outlining of DynamicOutliningSyntaxLanguageAdv. Words, comments and strings
	/// come from the XML definition the language is loaded from.
	/// </summary>
	public class DynamicLanguageCSharp : DynamicOutliningSyntaxLanguageAdv
	{
		public const string BlockOutliningKey = "Block";
		public const string RegionOutliningKey = "Region";

		public DynamicLanguageCSharp()
		{
		}

		public DynamicLanguageCSharp(string key, bool secure)
			: base(key, secure)
		{
		}

		public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
		{
			base.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
			if (tokenAction != OutliningNodeAction.None)
				return;
			IToken token = tokenStream.Peek();
			if (token.IsWhitespace || token.IsDocumentEnd)
				return;
			switch (tokenStream.Document.GetTokenText(token))
			{
				case "{":
					outliningKey = BlockOutliningKey;
					tokenAction = OutliningNodeAction.Start;
					break;
				case "}":
					outliningKey = BlockOutliningKey;
					tokenAction = OutliningNodeAction.End;
					break;
				case "#region":
					outliningKey = RegionOutliningKey;
					tokenAction = OutliningNodeAction.Start;
					break;
				case "#endregion":
					outliningKey = RegionOutliningKey;
					tokenAction = OutliningNodeAction.End;
					break;
			}
		}

		/// <summary>
		/// A collapsed #region shows its name (the rest of its line); other nodes keep the base text.
		/// </summary>
		public override void SetOutliningNodeCollapsedText(OutliningNode node)
		{
			base.SetOutliningNodeCollapsedText(node);
			if (node.Key == RegionOutliningKey && string.IsNullOrEmpty(node.CollapsedText))
			{
				Document document = node.Document;
				DocumentLine line = document.Lines[document.Lines.IndexOf(node.StartOffset)];
				int nameStart = node.StartOffset + "#region".Length;
				node.CollapsedText = document.Text.Substring(nameStart, line.EndOffset - nameStart).Trim();
			}
		}
	}
}

using System;
using ActiproSoftware.SyntaxEditor;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
	/// SQL language whose outlining follows BEGIN ... END and CASE ... END blocks, on top of the
	/// compared-region outlining of DynamicOutliningSyntaxLanguageAdv. Words, comments and strings
	/// come from the XML definition the language is loaded from.
	/// </summary>
	public class DynamicLanguageSQL : DynamicOutliningSyntaxLanguageAdv
	{
		/// <summary>
		/// Outlining key shared by every SQL block, so an END closes the innermost open one.
		/// </summary>
		public const string BlockOutliningKey = "SqlBlock";

		/// <summary>
		/// Words after BEGIN that start a statement rather than a block (BEGIN TRAN has no END).
		/// </summary>
		private static readonly string[] s_beginStatements = { "TRAN", "TRANSACTION", "DISTRIBUTED", "DIALOG", "CONVERSATION" };

		/// <summary>
		/// Words after END that close a statement that opened no block (Oracle/MySQL END IF, END LOOP).
		/// </summary>
		private static readonly string[] s_endStatements = { "IF", "LOOP", "WHILE", "REPEAT", "CONVERSATION" };

		public DynamicLanguageSQL()
		{
		}

		public DynamicLanguageSQL(string key, bool secure)
			: base(key, secure)
		{
		}

		/// <summary>
		/// Compared regions win; otherwise BEGIN and CASE open a block and END closes one.
		/// </summary>
		public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
		{
			base.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);
			if (tokenAction != OutliningNodeAction.None)
				return;
			IToken token = tokenStream.Peek();
			if (token.IsWhitespace || token.IsDocumentEnd)
				return;
			Document document = tokenStream.Document;
			string word = document.GetTokenText(token).ToUpperInvariant();
			bool start = (word == "BEGIN" && Array.IndexOf(s_beginStatements, NeighbourWord(document, token, 1)) < 0)
				|| (word == "CASE" && NeighbourWord(document, token, -1) != "END");
			bool end = word == "END" && Array.IndexOf(s_endStatements, NeighbourWord(document, token, 1)) < 0;
			if (start || end)
			{
				outliningKey = BlockOutliningKey;
				tokenAction = start ? OutliningNodeAction.Start : OutliningNodeAction.End;
			}
		}

		/// <summary>
		/// The upper-cased text of the next (direction 1) or previous (direction -1) token that is
		/// neither whitespace nor a comment; empty at either end of the document.
		/// </summary>
		private static string NeighbourWord(Document document, IToken token, int direction)
		{
			TokenCollection tokens = document.Tokens;
			for (int i = tokens.IndexOf(token.StartOffset) + direction; i >= 0 && i < tokens.Count; i += direction)
			{
				IToken other = tokens[i];
				if (other.IsDocumentEnd)
					break;
				if (!other.IsWhitespace && other.Key != "Comment")
					return document.GetTokenText(other).ToUpperInvariant();
			}
			return string.Empty;
		}
	}
}

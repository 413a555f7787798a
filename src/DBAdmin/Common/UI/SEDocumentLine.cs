/*
 * Adds a static test for whether a SyntaxEditor document line holds only whitespace; the protected
 * constructor means outside code uses IsEmpty rather than creating instances.
 */
using System;
using System.IO;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;
using SysTextReader = System.IO.TextReader;
using SysTextWriter = System.IO.TextWriter;

using Quest.DBAdmin.Common.Repository;
using static Quest.DBAdmin.Common.UI.SyntaxEditorAdv;

namespace Quest.DBAdmin.Common.UI
{
	#region SEDocumentLine
	/// <summary>
	/// Summary description for SEDocumentLine.
	/// </summary>
	public class SEDocumentLine : BaseSEDocumentLine
	{

		protected SEDocumentLine()
		{
		}

		public static bool IsEmpty(DocumentLine docline, ActiproSoftware.SyntaxEditor.Document doc)
		{
			bool isEmpty = true;
			// Starts at the token index for the line's start offset and reads forward until a
			// token starts at or past the line's end, or the document ends. The first
			// non-whitespace token makes the line non-empty, and a line with no tokens before its
			// end counts as empty.
			TokenStream tstr = doc.GetTokenStream(doc.Tokens.IndexOf(docline.StartOffset));
			IToken token;
			while( (token = tstr.Read()).StartOffset < docline.EndOffset && !token.IsDocumentEnd )
			{
				if(!token.IsWhitespace)
				{
					isEmpty = false;
					break;
				}
			}
			return isEmpty;
		}
	}
	#endregion

}

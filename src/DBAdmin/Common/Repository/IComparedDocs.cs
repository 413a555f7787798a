/*
 * Declares text access to a first and a second document, with First, Second and object-taking
 * variants of each operation, plus disposal. Added text passes by ref, and BeginUpdate and
 * EndUpdate return an int, as ITextDocument's pair of the same name does.
 */
using System; 


namespace Quest.DBAdmin.Common.Repository
{
	public interface IComparedDocs: IDisposable
	{		
		#region Text tools	
		object DocSecond { get; set; }
		object DocFirst { get; set; }

		int GetTextLengthFirst();
		int GetTextLengthSecond();
		int GetTextLength(object oDocument);

		string GetTextFirst();
		string GetTextSecond();
		string GetText(object oDocument);

		bool SetTextFirst(string sText);
		bool SetTextSecond(string sText);
		bool SetText(object oDocument, string sText);
			
		bool AddTextFirst(ref string sText);
		bool AddTextSecond(ref string sText);
		bool AddText(object oDocument, ref string sText);
			
		void ClearTextFirst();
		void ClearTextSecond();
		void ClearText(object oDocument);
			
		void ClearTexts();
        int BeginUpdate();
        int EndUpdate();
		#endregion
	}
} //Quest.DBAdmin.Common.Repository

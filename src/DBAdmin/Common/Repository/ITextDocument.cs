/*
 * Declares text access for one document, with by-value and by-ref SetText and AddText, and an
 * UpdateLockCount beside BeginUpdate and EndUpdate.
 */
namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Summary description for ITextDocument.
	/// </summary>
	public interface ITextDocument
	{
		#region Text tools
		ITextDocument Document{get;}
		int UpdateLockCount { get; }

		int GetTextLength();

		string GetText();
		bool SetText(string sText);
		bool SetText(ref string sText);

		bool AddText(string sText);
		bool AddText(ref string sText);

		void ClearText();

		int BeginUpdate();
		int EndUpdate();
		#endregion				
	}
}

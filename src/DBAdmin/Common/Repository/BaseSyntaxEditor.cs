namespace Quest.DBAdmin.Common.Repository
{
	using System.Windows.Forms;

	using ActiproSoftware.SyntaxEditor;
	
	using Quest.DBAdmin.Common.Sys;


	/// <summary>
	/// Summary description for BaseSyntaxEditor.
	/// </summary>
	public class BaseSyntaxEditor : ActiproSoftware.SyntaxEditor.SyntaxEditor
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public BaseSyntaxEditor()
		{
		}
	}
}

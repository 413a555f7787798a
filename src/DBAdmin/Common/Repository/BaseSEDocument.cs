namespace Quest.DBAdmin.Common.Repository
{
	using ActiproSoftware.SyntaxEditor;

	/// <summary>
	/// Класс <see cref="BaseSEDocument"> Класс базового документа</see>
	/// </summary>
	public class BaseSEDocument: ActiproSoftware.SyntaxEditor.Document
	{
        /// <summary>
        /// Конструктор
        /// </summary>
		public BaseSEDocument()
		{
		}
	}
}

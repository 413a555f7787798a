namespace Quest.DBAdmin.Common.Repository
{
	/// <summary>
	/// Compared documents whose two sides are SyntaxEditor documents. It adds no members to
	/// IComparedDocs; it marks the implementations that work on editor documents.
	/// </summary>
	public interface IComparedDocsSE : IComparedDocs
	{
	}
}

/*
 * Declares the handler signature for events that carry ObjectActionEventArgs.
 */
namespace Quest.Compare.Server.MSSQL.UI
{
	public delegate void ObjectActionEventHandler(object sender, ObjectActionEventArgs e);
}

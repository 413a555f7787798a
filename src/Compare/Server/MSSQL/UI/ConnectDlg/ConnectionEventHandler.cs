/*
 * Declares the handler signature for events that carry ConnectionEventArgs.
 */
namespace Quest.Compare.Server.MSSQL.UI.ConnectDlg
{
	public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);
}

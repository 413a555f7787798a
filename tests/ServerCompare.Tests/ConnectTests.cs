/*
 * Drives the connect dialog from a Dialogs handler: with the first server's options built from
 * "wrong", the handler clicks OK on the first side three times, with a login of one space, then
 * with sa, then with the test password. The blank login and the failed sa login must give exactly
 * the two recorded messages, in that order, and the last click must let both servers load.
 */
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.ConnectDlg;
using Xunit;

namespace ServerCompare.Tests
{
	/// <summary>
	/// Choosing the two servers in the connect dialog: each side is checked and its connection
	/// tested before the servers are loaded.
	/// </summary>
	public class ConnectTests
	{
		[Fact]
		public void ConnectReportsEmptyLoginAndWrongPassword()
		{
			using (TestServer first = new TestServer("ALPHA", ""))
			using (TestServer second = new TestServer("BETA", ""))
			using (MainForm form = new MainForm())
			using (Dialogs dialogs = new Dialogs(f =>
			{
				frmBiConnectDlg dlg = f as frmBiConnectDlg;
				if (dlg == null)
					return false;
				Control side = dlg.Controls.Find("m_connectControlFirst", true)[0];
				TextBox login = (TextBox)side.Controls.Find("m_txtLogin", true)[0];
				TextBox password = (TextBox)side.Controls.Find("m_txtPassword", true)[0];
				Button ok = (Button)dlg.Controls.Find("btnOK", true)[0];
				dlg.BeginInvoke(new MethodInvoker(delegate
				{
					login.Text = " ";
					ok.PerformClick();
					login.Text = "sa";
					ok.PerformClick();
					// The failed login must keep the dialog open so that the password can be
					// corrected.
					Assert.Equal(DialogResult.None, dlg.DialogResult);
					password.Text = TestServer.Password;
					ok.PerformClick();
				}));
				return true;
			}))
			{
				ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
				control.Data.FirstOptions = first.Options("wrong");
				control.Data.SecondOptions = second.Options();
				control.Connect();

				Assert.Equal(2, dialogs.Messages.Count);
				Assert.Equal("Login name is required", dialogs.Messages[0]);
				Assert.StartsWith("Login failed for user 'sa'.", dialogs.Messages[1]);
				// The password typed in the dialog must end up in the first side's options.
				Assert.Equal(TestServer.Password, control.Data.FirstOptions.Password);
				Assert.NotNull(control.RootObject.FirstObject);
				Assert.NotNull(control.RootObject.SecondObject);
			}
		}
	}
}

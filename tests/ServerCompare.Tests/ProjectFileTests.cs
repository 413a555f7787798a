using System.IO;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.ConnectDlg;
using Xunit;

namespace ServerCompare.Tests
{
	/// <summary>
	/// Saving a project and opening it again: both sides are reconnected and compared.
	/// </summary>
	public class ProjectFileTests
	{
		private static ServersCompareControl open(MainForm form, Dialogs dialogs, string fileName)
		{
			ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
			control.OpenProject(fileName);
			return control;
		}

		[Fact]
		public void ProjectFileRoundTrip()
		{
			// A global setting; it is put back in finally so other tests see it unchanged.
			bool allowSavePassword = Settings.AllowSavePassword;
			using (TestServer first = new TestServer("ALPHA", ""))
			using (TestServer second = new TestServer("BETA", ""))
			try
			{
				string fileName = Path.Combine(first.Folder, "project.scp");
				Settings.AllowSavePassword = false;
				using (MainForm form = new MainForm())
				using (Dialogs dialogs = new Dialogs(null))
				{
					ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
					control.Data.FirstOptions = first.Options();
					control.Data.SecondOptions = second.Options();
					control.Data.Settings.IgnoreNotExists = RegistrationType.Jobs;
					control.SaveProject(fileName);
				}
				// With saving passwords refused, the file holds no trace of the password.
				Assert.DoesNotContain(TestServer.Password, File.ReadAllText(fileName));

				// Without saved passwords the connect dialog asks for them, the servers filled in.
				int asked = 0;
				// One dialog serves both sides, so asked counts the times connecting needed a
				// password.
				System.Func<Form, bool> connectDialog = f =>
				{
					frmBiConnectDlg dlg = f as frmBiConnectDlg;
					if (dlg == null)
						return false;
					asked++;
					foreach (string side in new string[] { "m_connectControlFirst", "m_connectControlSecond" })
					{
						Control panel = dlg.Controls.Find(side, true)[0];
						Assert.StartsWith("127.0.0.1,", panel.Controls.Find("m_txtServerName", true)[0].Text);
						// Without saved passwords the password box starts empty while the server
						// name is filled in from the file.
						Assert.Equal("", panel.Controls.Find("m_txtPassword", true)[0].Text);
						panel.Controls.Find("m_txtPassword", true)[0].Text = TestServer.Password;
					}
					// Posted so OK is clicked once the dialog's modal loop runs.
					dlg.BeginInvoke(new MethodInvoker(((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick));
					return true;
				};
				using (MainForm form = new MainForm())
				using (Dialogs dialogs = new Dialogs(connectDialog))
				{
					ServersCompareControl control = open(form, dialogs, fileName);
					Assert.Equal(1, asked);
					Assert.Empty(dialogs.Messages);
					// Opening the project makes its settings the current project.
					Assert.Equal(RegistrationType.Jobs, Settings.Project.IgnoreNotExists);
					Assert.Equal(CompareResult.Identical, LoadAndCompareTests.Find(control.RootObject, "Login", "sa").CompareResult);
				}

				// With leave to save them, the passwords are kept encrypted and the project opens at once.
				Settings.AllowSavePassword = true;
				using (MainForm form = new MainForm())
				using (Dialogs dialogs = new Dialogs(null))
				{
					ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
					control.Data.FirstOptions = first.Options();
					control.Data.SecondOptions = second.Options();
					control.SaveProject(fileName);
				}
				// A password entry is written, but not in plain text.
				Assert.Contains("Password=", File.ReadAllText(fileName));
				Assert.DoesNotContain(TestServer.Password, File.ReadAllText(fileName));
				using (MainForm form = new MainForm())
				using (Dialogs dialogs = new Dialogs(connectDialog))
				{
					ServersCompareControl control = open(form, dialogs, fileName);
					// Still 1: with saved passwords the connect dialog was not shown again.
					Assert.Equal(1, asked);
					Assert.Empty(dialogs.Messages);
					Assert.NotNull(control.RootObject.FirstObject);
					Assert.NotNull(control.RootObject.SecondObject);
				}
			}
			finally
			{
				Settings.AllowSavePassword = allowSavePassword;
			}
		}
	}
}

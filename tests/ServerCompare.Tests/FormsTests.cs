using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.ConnectDlg;
using Quest.Compare.Server.MSSQL.UI.Dialogs;
using Quest.Compare.Server.MSSQL.UI.Licence;
using Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize;
using Quest.DBAdmin.Common.UI;
using Xunit;

namespace ServerCompare.Tests
{
	public class FormsTests
	{
		/// <summary>The windows the program opens and the steps of its synchronization wizard.</summary>
		private static readonly Type[] Windows =
		{
			typeof(MainForm), typeof(frmBiConnectDlg), typeof(dmgProgressBar), typeof(PasswordDialog),
			typeof(SnapshotDialog), typeof(HistoryDialog), typeof(SyncLogDialog), typeof(OptionsDialog2),
			typeof(TrialInfoDialog), typeof(AboutDialog), typeof(ViewerForm), typeof(FormLicence),
			typeof(SyncronizeWizard), typeof(SyncronizeWelcome), typeof(SyncronizeDirection), typeof(SyncronizeOptions),
			typeof(SyncronizeObjects), typeof(SyncronizeErrors), typeof(SyncronizeScript), typeof(SyncronizeAction),
			typeof(SyncronizeExecute), typeof(SyncronizeLog), typeof(SyncronizeFinish)
		};

		[Fact]
		public void EveryWindowOpensWithItsResources()
		{
			List<string> problems = new List<string>();
			ThreadExceptionEventHandler onError = (s, e) => problems.Add(e.Exception.ToString());
			Application.ThreadException += onError;
			try
			{
				// The main window's start opens the project named on the command line, here the
				// test host's arguments; the message box about it is closed.
				using (new Dialogs(null))
				foreach (Type type in Windows)
				{
					Control window;
					try
					{
						window = (Control)Activator.CreateInstance(type);
					}
					catch (TargetInvocationException ex)
					{
						problems.Add(type.Name + ": " + ex.InnerException);
						continue;
					}
					// A wizard step is shown in a window of its own.
					Form form = window as Form;
					if (form == null)
					{
						form = new Form();
						form.ClientSize = window.Size;
						window.Dock = DockStyle.Fill;
						form.Controls.Add(window);
					}
					using (form)
					{
						form.Show();
						for (int i = 0; i < 10; i++)
						{
							Application.DoEvents();
							Thread.Sleep(10);
						}
						checkResources(type.Name, form, problems);
						form.Close();
					}
				}
			}
			finally
			{
				Application.ThreadException -= onError;
			}
			// The shared images of the trees.
			checkResources("images", Settings.Images, problems);
			Assert.Empty(problems);
		}

		/// <summary>
		/// A missing string table entry shows as a "does not exist" text; a missing image list
		/// stream leaves the program's image list empty.
		/// </summary>
		private static void checkResources(string window, Control control, List<string> problems)
		{
			if (control.Text.Contains("does not exist in the resource file"))
				problems.Add(window + ": " + control.Name + " reads \"" + control.Text + "\"");
			for (Type type = control.GetType(); type.Assembly == typeof(MainForm).Assembly; type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					ImageList images = field.FieldType == typeof(ImageList) ? (ImageList)field.GetValue(control) : null;
					if (images != null && images.Images.Count == 0)
						problems.Add(window + ": image list " + type.Name + "." + field.Name + " is empty");
				}
			foreach (Control child in control.Controls)
				checkResources(window, child, problems);
		}
	}
}

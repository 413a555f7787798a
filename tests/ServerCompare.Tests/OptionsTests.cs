using System;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.Dialogs;
using Xunit;

namespace ServerCompare.Tests
{
	public class OptionsTests
	{
		/// <summary>
		/// Runs <paramref name="test"/> and then puts back the options it may change: the general
		/// settings, the saved project defaults and the current project settings.
		/// </summary>
		private static void keepingSettings(Action test)
		{
			// A new ProjectSettings takes the saved defaults as they stand before the test; saving
			// it back in finally undoes any default the test saves.
			ProjectSettings project = Settings.Project;
			ProjectSettings defaults = new ProjectSettings();
			bool connect = Settings.ConnectOnStartup, savePassword = Settings.AllowSavePassword, highlight = Settings.EnableSyntaxHighlight;
			int recent = Settings.RecentFilesMax;
			try
			{
				test();
			}
			finally
			{
				defaults.SaveAsDefault();
				Settings.Project = project;
				Settings.ConnectOnStartup = connect;
				Settings.AllowSavePassword = savePassword;
				Settings.EnableSyntaxHighlight = highlight;
				Settings.RecentFilesMax = recent;
			}
		}

		[Fact]
		public void OptionsChangeTheComparisonAndAreKept()
		{
			keepingSettings(delegate
			{
				Func<Form, bool> answer = null;
				// A credential that differs only in its dates.
				using (TestServer first = new TestServer("ALPHA", "INSERT INTO master.sys.credentials VALUES (65536, N'Backup', N'CORP\\backup', '2008-03-02', '2008-03-02')\n"))
				using (TestServer second = new TestServer("BETA", "INSERT INTO master.sys.credentials VALUES (65536, N'Backup', N'CORP\\backup', '2009-05-05', '2009-06-01')\n"))
				using (MainForm form = new MainForm())
				using (Dialogs dialogs = new Dialogs(dialog => answer != null && answer(dialog)))
				{
					ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
					control.Data.FirstOptions = first.Options();
					control.Data.SecondOptions = second.Options();
					// With dates ignored the credential compares Identical; the options dialog
					// later unchecks this.
					control.Data.Settings.IgnorePropertyTypes |= PropertyType.CreateModifyDate;
					control.Data.Settings.RegistrationTypes = RegistrationType.All;
					// The options dialog edits the current project, so it must be the settings
					// this comparison uses.
					Settings.Project = control.Data.Settings;
					control.LoadServers();
					Assert.Equal(CompareResult.Identical, LoadAndCompareTests.Find(control.RootObject, "Credential", "Backup").CompareResult);
					Assert.NotNull(control.RootObject.FindChild("configuration"));

					answer = dialog =>
					{
						if (!(dialog is OptionsDialog2))
							return false;
						SnapshotTests.Child<CheckBox>(dialog, "m_checkIgnoreDate").Checked = false;
						SnapshotTests.Child<CheckBox>(dialog, "m_checkConfiguration").Checked = false;
						SnapshotTests.Child<CheckBox>(dialog, "m_recentFiles").Checked = true;
						SnapshotTests.Child<NumericUpDown>(dialog, "m_numericUpDown").Value = 7;
						SnapshotTests.Child<Button>(dialog, "btnOk").PerformClick();
						return true;
					};
					// OK in the dialog compares again: the results below change without another
					// LoadServers call.
					control.ShowOptions();

					Assert.Equal(CompareResult.Different, LoadAndCompareTests.Find(control.RootObject, "Credential", "Backup").CompareResult);
					Assert.Null(control.RootObject.FindChild("configuration"));
					// Unchecking the date box clears exactly the CreateModifyDate flag.
					Assert.Equal(0, (int)(control.Data.Settings.IgnorePropertyTypes & PropertyType.CreateModifyDate));
					// A new project and the next start take them too.
					ProjectSettings next = new ProjectSettings();
					Assert.Equal(control.Data.Settings.IgnorePropertyTypes, next.IgnorePropertyTypes);
					Assert.Equal(control.Data.Settings.RegistrationTypes, next.RegistrationTypes);
					Assert.Equal(7, Settings.RecentFilesMax);
				}
			});
		}

		[Fact]
		public void OptionPagesOfAHostShareTheDialogsSettings()
		{
			keepingSettings(delegate
			{
				Settings.Project = new ProjectSettings();
				// The opposite of the current value, so the save is seen to change it.
				bool connect = !Settings.ConnectOnStartup;
				using (Form host = new Form())
				{
					OptionsGeneral general = new OptionsGeneral();
					OptionCompare compare = new OptionCompare();
					OptionObjects objects = new OptionObjects();
					foreach (OptionControl page in new OptionControl[] { general, compare, objects })
					{
						page.Dock = DockStyle.Left;
						host.Controls.Add(page);
					}
					host.Show();
					SnapshotTests.Child<CheckBox>(general, "m_connectOnStart").Checked = connect;
					SnapshotTests.Child<CheckBox>(compare, "m_checkIgnoreCreator").Checked = false;
					SnapshotTests.Child<CheckBox>(objects, "m_checkJobs").Checked = false;
					// Each page saves only its own part into the shared Settings, as the checks
					// below show.
					general.Save();
					compare.Save();
					objects.Save();
				}
				Assert.Equal(connect, Settings.ConnectOnStartup);
				Assert.Equal(0, (int)(Settings.Project.IgnorePropertyTypes & PropertyType.Creator));
				Assert.Equal(0, (int)(Settings.Project.RegistrationTypes & RegistrationType.Jobs));
				// Unchecking jobs clears only the Jobs flag; Alerts stays set.
				Assert.NotEqual(0, (int)(Settings.Project.RegistrationTypes & RegistrationType.Alerts));

				// A new dialog reads the same settings the separate pages saved.
				using (OptionsDialog2 dialog = new OptionsDialog2())
				{
					Assert.Equal(connect, SnapshotTests.Child<CheckBox>(dialog, "m_connectOnStart").Checked);
					Assert.False(SnapshotTests.Child<CheckBox>(dialog, "m_checkIgnoreCreator").Checked);
					Assert.False(SnapshotTests.Child<CheckBox>(dialog, "m_checkJobs").Checked);
					Assert.True(SnapshotTests.Child<CheckBox>(dialog, "m_checkAlerts").Checked);
				}

				// Restore Defaults puts a page's boxes back; the settings change only when it is saved.
				using (Form host = new Form())
				{
					OptionCompare compare = new OptionCompare();
					host.Controls.Add(compare);
					host.Show();
					// Restore Defaults checks the ignore-creator box again, but the settings keep
					// Creator unignored until Save.
					SnapshotTests.Child<Button>(compare, "m_btnDefaults").PerformClick();
					Assert.True(SnapshotTests.Child<CheckBox>(compare, "m_checkIgnoreCreator").Checked);
					Assert.Equal(0, (int)(Settings.Project.IgnorePropertyTypes & PropertyType.Creator));
					compare.Save();
				}
				Assert.NotEqual(0, (int)(Settings.Project.IgnorePropertyTypes & PropertyType.Creator));
			});
		}
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.ConnectDlg;
using Quest.Compare.Server.MSSQL.UI.Dialogs;
using Quest.Compare.Server.MSSQL.UI.Licence;
using Quest.DBAdmin.CnS.Common;
using Xunit;

namespace ServerCompare.Tests
{
	public class HelpTests
	{
		/// <summary>Clicks an item of one of the main menus, as a user would.</summary>
		private static void clickMenu(Control root, string menu, string item)
		{
			// A found item ends only the search of its own container; sibling controls are still
			// searched, so an item present in two strips is clicked twice.
			foreach (Control control in root.Controls)
			{
				MenuStrip strip = control as MenuStrip;
				if (strip != null)
					foreach (ToolStripItem top in strip.Items)
						if (top.Text == menu)
							foreach (ToolStripItem entry in ((ToolStripMenuItem)top).DropDownItems)
								if (entry.Text == item)
								{
									entry.PerformClick();
									return;
								}
				clickMenu(control, menu, item);
			}
		}

		/// <summary>Presses a key on a form whose key handling previews its controls' keys.</summary>
		private static void press(Form form, Keys key)
		{
			// OnKeyDown is protected, so it is called by reflection; invoking Control's method
			// still runs the form's override, without a real key message.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(key) });
		}

		[Fact]
		public void DialogsAskForTheirOwnHelpPages()
		{
			List<string> pages = new List<string>();
			// Until this is set, every dialog is left unanswered, including those shown while the
			// form starts.
			Func<Form, bool> answer = null;
			using (MainForm form = new MainForm())
			using (Dialogs dialogs = new Dialogs(dialog => answer != null && answer(dialog)))
			{
				ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
				clickMenu(control, "&Help", "&Help Topics");

				// F1 in each dialog raises its HelpActivated, heard here beside the program's own handler; the dialog is then left.
				answer = dialog =>
				{
					if (!(dialog is SnapshotDialog || dialog is HistoryDialog || dialog is frmBiConnectDlg))
						return false;
					dialog.BeginInvoke((MethodInvoker)delegate
					{
						// HelpActivated is not public, so its add accessor is fetched by
						// reflection; this handler only records the page the dialog asks for.
						dialog.GetType().GetEvent("HelpActivated", BindingFlags.NonPublic | BindingFlags.Instance).GetAddMethod(true)
							.Invoke(dialog, new object[] { new HelpEventHandlerAdv((sender, e) => pages.Add(dialog.GetType().Name + " " + e.HelpPage)) });
						press(dialog, Keys.F1);
						// Closing ends the modal dialog, so the next call below can go on.
						dialog.Close();
					});
					return true;
				};
				control.CreateSnapshot();
				control.ShowHistory();
				// Empty options open the connect dialog with nothing filled in; it is closed
				// without connecting.
				control.Data.FirstOptions = new ConnectionOptions();
				control.Data.SecondOptions = new ConnectionOptions();
				control.Connect();
			}
			// The pages are listed in the order the three dialogs were opened.
			Assert.Equal(new string[] { "SnapshotDialog /Server_Compare/Create_Snapshot.htm",
				"HistoryDialog " + HelpFile.pageSyncHistory, "frmBiConnectDlg /Server_Compare/Selecting_Servers_to_Compare.htm" }, pages);
		}

		[Fact]
		public void AboutRegisterAndTrialOpenTheirDialogsAndTheLicenceStillRefuses()
		{
			List<string> shown = new List<string>();
			Func<Form, bool> answer = null;
			using (MainForm form = new MainForm())
			using (Dialogs dialogs = new Dialogs(dialog => answer != null && answer(dialog)))
			{
				ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
				answer = dialog =>
				{
					if (!(dialog is AboutDialog || dialog is TrialInfoDialog || dialog is FormLicence))
						return false;
					dialog.BeginInvoke((MethodInvoker)delegate
					{
						shown.Add(dialog.GetType().Name);
						if (dialog is FormLicence)
						{
							// A key the licence does not take keeps the dialog open.
							SnapshotTests.Child<Control>(dialog, "teKey").Text = "ABCDE-12345-FGHIJ";
							SnapshotTests.Child<Button>(dialog, "button1").PerformClick();
							// Read right after OK: a refused key leaves the dialog visible, and
							// button2 then closes it.
							shown.Add(dialog.Visible ? "still open" : "closed");
							SnapshotTests.Child<Button>(dialog, "button2").PerformClick();
						}
						else
							dialog.Close();
					});
					return true;
				};
				clickMenu(control, "&Help", "&About...");
				clickMenu(control, "&Help", "&Register...");
				clickMenu(control, "&Help", "&Trial Information...");
			}
			Assert.Equal(new string[] { "AboutDialog", "FormLicence", "still open", "TrialInfoDialog" }, shown);
			// Trying a key the licence does not take stores nothing, so the check still refuses.
			Assert.False(LicenseChecker.LicenceCheckingStatic(Settings.ProductNumber, false, false, Settings.PluginName, LicenseChecker.Product.Server));
		}
	}
}

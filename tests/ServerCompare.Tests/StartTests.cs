using System;
using System.Linq;
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.Licence;
using Xunit;

namespace ServerCompare.Tests
{
	public class StartTests
	{
		[Fact]
		public void LicenceCheckRefusesWithoutAKey()
		{
			// No key is installed, so the check refuses.
			Assert.False(LicenseChecker.LicenceCheckingStatic(Settings.ProductNumber, false, false, Settings.PluginName, LicenseChecker.Product.Server));
		}

		[Fact]
		public void MainFormShowsItsBarsAndThePostedStartMessageOpensTheArgument()
		{
			using (Dialogs dialogs = new Dialogs(null))
			using (MainForm form = new MainForm())
			{
				form.Show();
				// The first show posts the start message to the form itself; with the test host's
				// arguments the control tries to open args[1] as a project and reports that it can't.
				DateTime until = DateTime.Now.AddSeconds(15);
				// Pumps messages for up to 15 seconds until the posted start message has led to a
				// message box.
				while (dialogs.Messages.Count == 0 && DateTime.Now < until)
					Application.DoEvents();
				Assert.Single(dialogs.Messages);
				// The message names the test host's second argument, which the control took for a
				// project file.
				Assert.Contains(Environment.GetCommandLineArgs()[1], dialogs.Messages[0]);

				ServersCompareControl control = (ServersCompareControl)form.Controls[0];
				string[] menus = all(control).OfType<MenuStrip>().SelectMany(m => m.Items.Cast<ToolStripItem>()).Select(i => i.Text).ToArray();
				Assert.Equal(new[] { "&File", "&Servers", "&View", "&Tools", "&Help" }, menus);
				Assert.Contains(all(control).OfType<ToolStrip>(), t => !(t is MenuStrip) && !(t is StatusStrip) && t.Visible && t.Items.Count > 0);
				Assert.Contains(all(control).OfType<StatusStrip>(), s => s.Visible);
			}
		}

		private static Control[] all(Control parent)
		{
			// Every descendant, each parent before its own children.
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(all(c))).ToArray();
		}
	}
}

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.UI;
using Xunit;

namespace ServerCompare.Tests
{
	/// <summary>
	/// Refreshing an object from the tree's context menu reloads it from the servers and compares
	/// again, keeping the tree's expansion and checks.
	/// </summary>
	public class RefreshTests
	{
		private static TreeListNode node(TreeListNodes nodes, object tag)
		{
			foreach (TreeListNode n in nodes)
			{
				// Tags are compared by reference, depth first; null when no node holds the object.
				TreeListNode found = n.Tag == tag ? n : node(n.Nodes, tag);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void RefreshReloadsChangedServer()
		{
			string login = LoadAndCompareTests.Login("report_reader", "0x0A02");
			string other = LoadAndCompareTests.Login("audit_writer", "0x0A03");
			using (TestServer first = new TestServer("ALPHA", login + other))
			using (TestServer second = new TestServer("BETA", ""))
			using (MainForm form = new MainForm())
			using (Dialogs dialogs = new Dialogs(null))
			{
				ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
				control.Data.FirstOptions = first.Options();
				control.Data.SecondOptions = second.Options();
				control.LoadServers();
				BrowseGroupsControl groups = LoadAndCompareTests.FindControl<BrowseGroupsControl>(control);
				TreeList tree = LoadAndCompareTests.FindControl<TreeList>(groups);
				ConsolidateObject logins = LoadAndCompareTests.Find(control.RootObject, "Logins", "logins");
				Assert.Equal(CompareResult.Addition, LoadAndCompareTests.Find(logins, "Login", "report_reader").CompareResult);
				// Expansion and a check are set before the refresh so the test can tell they are
				// kept.
				node(tree.Nodes, logins).Expanded = true;
				LoadAndCompareTests.Find(logins, "Login", "audit_writer").Checked = true;
				Assert.True(LoadAndCompareTests.Find(logins, "Login", "audit_writer").Checked);

				// The login is created on the second server; refreshing the logins finds it.
				second.WriteObjects(login);
				// Restarted so the server reads the newly written login.
				second.Restart();
				// Refresh acts on the active object.
				groups.ActiveObject = logins;
				LoadAndCompareTests.ContextCommand(tree, "Refresh");

				Assert.Empty(dialogs.Messages);
				// Looked up again, since the refresh may replace the logins object and its node.
				logins = LoadAndCompareTests.Find(control.RootObject, "Logins", "logins");
				Assert.Equal(CompareResult.Identical, LoadAndCompareTests.Find(logins, "Login", "report_reader").CompareResult);
				Assert.True(node(tree.Nodes, logins).Expanded, "expanded");
				Assert.True(LoadAndCompareTests.Find(logins, "Login", "audit_writer").Checked, "checked");
			}
		}
	}
}

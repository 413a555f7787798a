using System.Windows.Forms;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.UI;
using Xunit;

namespace ServerCompare.Tests
{
	public class CompareTests
	{
		/// <summary>The compared object of the given type and name anywhere under root.</summary>
		public static ConsolidateObject Find(ConsolidateObject root, string type, string name)
		{
			if (root.Type == type && root.Name == name)
				return root;
			if (root.ChildObjects != null)
				foreach (object child in root.ChildObjects)
				{
					ConsolidateObject found = child is ConsolidateObject ? Find((ConsolidateObject)child, type, name) : null;
					if (found != null)
						return found;
				}
			return null;
		}

		[Fact]
		public void TwoServersLoadAndCompare()
		{
			using (TestServer first = new TestServer("ALPHA", ""))
			using (TestServer second = new TestServer("BETA", ""))
			using (MainForm form = new MainForm())
			using (Dialogs dialogs = new Dialogs(null))
			{
				ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
				control.Data.FirstOptions = first.Options();
				control.Data.SecondOptions = second.Options();
				control.LoadServers();

				ConsolidateObject root = control.RootObject;
				Assert.NotNull(root);
				Assert.Equal(CompareResult.Identical, Find(root, "Login", "sa").CompareResult);
			}
		}
	}
}

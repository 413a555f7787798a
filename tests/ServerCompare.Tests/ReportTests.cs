using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.UI;
using Quest.Compare.Server.MSSQL.UI.Reports;
using Xunit;

namespace ServerCompare.Tests
{
	public class ReportTests
	{
		/// <summary>The report's control of that name, or null.</summary>
		private static XRControl find(XRControlCollection controls, string name)
		{
			foreach (XRControl control in controls)
			{
				if (control.Name == name)
					return control;
				XRControl found = find(control.Controls, name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static XRControl find(XtraReport report, string name)
		{
			foreach (Band band in report.Bands)
			{
				XRControl control = find(band.Controls, name);
				if (control != null)
					return control;
			}
			return null;
		}

		[Fact]
		public void ReportCountsTheComparedObjects()
		{
			Func<Form, bool> answer = null;
			using (TestServer first = new TestServer("ALPHA", LoadAndCompareTests.Login("only_first", "0x0A01") + LoadAndCompareTests.Job("Nightly Load", "EXEC dbo.LoadOrders 1")))
			using (TestServer second = new TestServer("BETA", LoadAndCompareTests.Login("only_second", "0x0A02") + LoadAndCompareTests.Job("Nightly Load", "EXEC dbo.LoadOrders 2")))
			using (MainForm form = new MainForm())
			using (Dialogs dialogs = new Dialogs(dialog => answer != null && answer(dialog)))
			{
				ServersCompareControl control = LoadAndCompareTests.Show(form, dialogs);
				control.Data.FirstOptions = first.Options();
				control.Data.SecondOptions = second.Options();
				control.LoadServers();

				List<string> previews = new List<string>();
				answer = dialog =>
				{
					// The preview is recognized by its title and closed once its own loop runs.
					if (dialog.Text != "Print Preview")
						return false;
					previews.Add(dialog.Text);
					dialog.BeginInvoke(new MethodInvoker(dialog.Close));
					return true;
				};
				control.PrintReport();
				Assert.Single(previews);

				// The report the command previews: logins sa (identical), only_first and only_second, and
				// the job, which differs; nothing else differs between the two servers.
				CNSMSPrintReport report = new CNSMSPrintReport();
				report.FillReport(control.RootObject, false);
				Assert.Equal("alpha", find(report, "xrlSourceDatabase").Text);
				Assert.Equal("beta", find(report, "xrlTargetDatabase").Text);
				// One different (the job), one additional (only_first) and one missing
				// (only_second).
				Assert.Equal("1", find(report, "xrlDifferent").Text);
				Assert.Equal("1", find(report, "xrlAdditional").Text);
				Assert.Equal("1", find(report, "xrlMissing").Text);
				XRTable table = (XRTable)find(report, "xrTable1");
				List<string> rows = new List<string>();
				foreach (XRTableRow row in table.Rows)
				{
					List<string> cells = new List<string>();
					foreach (XRTableCell cell in row.Cells)
						cells.Add(cell.Text);
					rows.Add(string.Join(" ", cells.ToArray()));
				}
				// A row gives the group, its different count first and its total last: 0 of 3
				// logins differ, 1 of 1 job.
				Assert.Contains("Logins 0 1 1 1 3", rows);
				Assert.Contains("Jobs 1 0 0 0 1", rows);
			}
		}
	}
}

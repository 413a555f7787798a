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
			using (TestServer first = new TestServer("ALPHA", SnapshotTests.Login(300, "app", "Orders", "2008-03-02") + SnapshotTests.Login(301, "only_first", "master", "2008-03-02")))
			using (TestServer second = new TestServer("BETA", SnapshotTests.Login(300, "app", "master", "2008-03-02") + SnapshotTests.Login(302, "only_second", "master", "2008-03-02")))
			using (MainForm form = new MainForm())
			using (Dialogs dialogs = new Dialogs(dialog => SnapshotTests.Activate(dialog) || (answer != null && answer(dialog))))
			{
				SnapshotTests.Start(form, dialogs);
				ServersCompareControl control = (ServersCompareControl)form.Controls[0];
				control.Data.FirstOptions = first.Options();
				control.Data.SecondOptions = second.Options();
				control.LoadServers();

				List<string> previews = new List<string>();
				answer = dialog =>
				{
					if (dialog.Text != "Print Preview")
						return false;
					previews.Add(dialog.Text);
					dialog.Close();
					return true;
				};
				control.PrintReport();
				Assert.Single(previews);

				// The report the command previews: logins sa (identical), app (different), only_first and
				// only_second; nothing else differs between the two servers.
				CNSMSPrintReport report = new CNSMSPrintReport();
				report.FillReport(control.RootObject, false);
				Assert.Equal("alpha", find(report, "xrlSourceDatabase").Text);
				Assert.Equal("beta", find(report, "xrlTargetDatabase").Text);
				Assert.Equal("1", find(report, "xrlDifferent").Text);
				Assert.Equal("1", find(report, "xrlAdditional").Text);
				Assert.Equal("1", find(report, "xrlMissing").Text);
				XRTable table = (XRTable)find(report, "xrTable1");
				List<string> logins = null;
				foreach (XRTableRow row in table.Rows)
					if (row.Cells.Count > 0 && row.Cells[0].Text == "Logins")
					{
						logins = new List<string>();
						foreach (XRTableCell cell in row.Cells)
							logins.Add(cell.Text);
					}
				Assert.Equal(new string[] { "Logins", "1", "1", "1", "1", "4" }, logins);
			}
		}
	}
}

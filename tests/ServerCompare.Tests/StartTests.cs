using Quest.Compare.Server.MSSQL;
using Quest.Compare.Server.MSSQL.UI.Licence;
using Xunit;

namespace ServerCompare.Tests
{
	public class StartTests
	{
		[Fact]
		public void LicenceCheckRefusesWithoutAKey()
		{
			Assert.False(LicenseChecker.LicenceCheckingStatic(Settings.ProductNumber, false, false, Settings.PluginName, LicenseChecker.Product.Server));
		}
	}
}

using Galdezo.NObject;
using Xunit;

namespace Galdezo.NObject.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void SelectWritesSql()
		{
			Shop.Init();
			CustomerInfo c = CustomerInfo.Instance;
			Assert.Equal("Select \"Customers\".\"Id\" From \"Customers\" Where \"Customers\".\"Id\" = 1",
				Shop.Flat(OQL.Select(c.Id).From(c).Where(c.Id == 1).ToString()));
		}
	}
}

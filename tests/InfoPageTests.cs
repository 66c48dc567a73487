using Xunit;

namespace Tests
{
	public class InfoPageTests
	{
		[Fact]
		public void AboutUsShowsShopNameAndAboutText()
		{
			var html = new Site().Get("AboutUs.aspx");
			Assert.Contains("SeltaTo网上商城", html);
			Assert.Contains("本商城是一家网上购物商城", html);
		}

		[Fact]
		public void HelpPayShowsPayTextUnderItsTitle()
		{
			var html = new Site().Get("Help.aspx?Help=pay");
			Assert.Contains("支付手段", html);
			Assert.Contains("支持银行汇款、邮局汇款和货到付款。", html);
		}
	}
}

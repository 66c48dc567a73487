/*
 * Loads About Us and Help without logging in and checks that the shop's name and about text
 * appear.
 */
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
		public void HelpWithoutATopicStillShowsThePage()
		{
			Assert.Contains("SeltaTo网上商城", new Site().Get("Help.aspx"));
		}
	}
}

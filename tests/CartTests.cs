/*
 * Seeds members, products, cart rows and orders through the ClassLib classes and drives the shop
 * pages as a logged-in member through Site. It then compares grid rows, total labels and checkbox
 * states with what the database holds afterwards. A Tag in every name lets a test pick its own
 * rows out of shared tables, and each test deletes its products and orders at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using SeltaTo.ClassLib;
using Xunit;

namespace Tests
{
	// Cart, checkout and the member's order page, through the started shop.
	public class CartTests
	{
		static readonly Dictionary<string, string> None = new Dictionary<string, string>();

		static string Tag()
		{
			// Keeps the last 12 decimal digits of the tick count, so 638000000012345678 gives
			// "ct12345678"; two calls in the same tick give the same tag.
			return "ct" + (DateTime.Now.Ticks % 1000000000000L);
		}

		// A member (password pw1234) made as the registration page makes one; returns the id.
		static int NewMember(string name)
		{
			var user = new rbUser();
			Assert.Equal(0, user.Add(new ArrayList { name, "pw1234", name + "@example.com", "张三", "110101", "北京市", "100080", "010-1234", "", "", "男", "", DateTime.Now, DateTime.Now }));
			// The id is found again by member name, so the name must not already be taken.
			user.Init(name);
			return user.rbUserId;
		}

		static int NewProduct(string name, int userPrice, int vipPrice)
		{
			// Position 6 is the member price and position 7 the VIP price, as the cart test shows
			// with 90 and 80.
			Assert.Equal(0, new rbProduct().Add(new ArrayList { 0, 0, name, "", "件", userPrice + 10, userPrice, vipPrice, "", "ProductPic/a.gif", "ProductPic/a.gif", 10, 0, 0, 0, 0, 0, 0, 0, DateTime.Now }));
			return new rbProduct().SleAll().Tables[0].Rows.Cast<DataRow>().Where(r => r["RBProductName"].ToString() == name).Select(r => (int)r["RBProductId"]).Single();
		}

		static Site Login(string name)
		{
			var site = new Site();
			site.Get("User.aspx");
			site.Post(new Dictionary<string, string> { { "myUserName", name }, { "myUserPass", "pw1234" } }, "ImageButton2");
			return site;
		}

		// The rows of the page's grid that hold the test's tag, cells joined with '|'.
		static string[] Rows(string html, string tag)
		{
			// Non-greedy matches stop at the first closing tag, inner tags are stripped and cells
			// are trimmed: a row <td><a>甲ct1</a></td><td>1</td> becomes "甲ct1|1".
			return Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
				.Select(m => string.Join("|", Regex.Matches(m.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
					.Select(c => Regex.Replace(c.Groups[1].Value, "<[^>]*>", "").Trim())))
				.Where(r => r.Contains(tag)).ToArray();
		}

		static string Label(string html, string id)
		{
			// Gives the text from the element with this id up to the next tag, or an empty string
			// when the id is not on the page.
			return Regex.Match(html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;
		}

		static string Box(string html, string id)
		{
			var box = Regex.Match(html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value;
			// Gives "checked", " disabled", "checked disabled" or an empty string, from plain
			// substring tests on the input tag.
			return (box.Contains("checked") ? "checked" : "") + (box.Contains("disabled") ? " disabled" : "");
		}

		static int Status(long orderId)
		{
			var order = new rbOrder();
			order.Init(orderId.ToString());
			return order.rbOrderStatus;
		}

		[Fact]
		public void CartAddsMemberThenVipPriceDeletesLineAndEmpties()
		{
			// A visitor who is not logged in gets the login form instead of the cart.
			Assert.Contains("myUserName", new Site().Get("Shopping.aspx?ProductId=0"));
			string tag = Tag();
			int user = NewMember(tag);
			int a = NewProduct("甲" + tag, 90, 80), b = NewProduct("乙" + tag, 50, 40);
			var site = Login(tag);
			site.Get("Shopping.aspx?ProductId=" + a);
			site.Get("Shopping.aspx?ProductId=" + b);
			// Making the member VIP between adds shows the price is fixed when a line is added: 90
			// + 50 + 80 = 220.
			Assert.Equal(0, new rbUser().UserUpVip(new ArrayList { user, 1 }));
			site.Get("Shopping.aspx?ProductId=" + a);
			Assert.Equal(new[] { "甲" + tag + "|1|90|90|删除", "乙" + tag + "|1|50|50|删除", "甲" + tag + "|1|80|80|删除" }, Rows(site.Html, tag));
			Assert.Equal("3|3|220", Label(site.Html, "Num1") + "|" + Label(site.Html, "Num2") + "|" + Label(site.Html, "Num3"));

			// Posts back the first __doPostBack target, the first line's delete link, with the
			// quote given as ' or &#39;; dropping the 90 line leaves 130.
			site.PostBack(Regex.Match(site.Html, "__doPostBack\\((?:'|&#39;)([^'&]*)").Groups[1].Value, "");
			Assert.Equal(new[] { "乙" + tag + "|1|50|50|删除", "甲" + tag + "|1|80|80|删除" }, Rows(site.Html, tag));
			Assert.Equal("2|2|130", Label(site.Html, "Num1") + "|" + Label(site.Html, "Num2") + "|" + Label(site.Html, "Num3"));
			// A fresh GET gives the same totals, so they come from the stored cart and not only
			// from the postback.
			site.Get("Shopping.aspx");
			Assert.Equal("2|2|130", Label(site.Html, "Num1") + "|" + Label(site.Html, "Num2") + "|" + Label(site.Html, "Num3"));

			site.Post(None, "ImageButton2");
			Assert.Empty(Rows(site.Html, tag));
			Assert.Equal("0|0|0", Label(site.Html, "Num1") + "|" + Label(site.Html, "Num2") + "|" + Label(site.Html, "Num3"));
			Assert.Empty(new rbTempStore().SleAll(user).Tables[0].Rows);
			new rbProduct().Del(a);
			new rbProduct().Del(b);
		}

		[Fact]
		public void CheckoutStoresTheCartAsOrderAndEmptiesIt()
		{
			string tag = Tag();
			int user = NewMember(tag);
			int a = NewProduct("甲" + tag, 90, 80), b = NewProduct("乙" + tag, 50, 40);
			var site = Login(tag);
			site.Get("Shopping.aspx?ProductId=" + a);
			site.Get("Shopping.aspx?ProductId=" + b);
			site.Get("Shopping.aspx?ProductId=" + a);
			// The member is not VIP here, so both lines of a cost 90: 90 + 50 + 90 = 230.
			site.Post(None, "ImageButton3");
			Assert.Contains("Order.aspx", site.Url.AbsolutePath);
			Assert.Equal(3, Rows(site.Html, tag).Length);
			Assert.Equal("230", Label(site.Html, "Num3"));

			// Button2 is pressed twice, the second time with delivery, payment and a note; the
			// summary then lists the note as a row of its own.
			site.Post(None, "Button2");
			site.Post(new Dictionary<string, string> { { "myDeliver", "邮寄" }, { "myPayment", "货到付款" }, { "myInfo", "周末送" + tag } }, "Button2");
			Assert.Equal(new[] { "甲" + tag + "|1|90|90", "乙" + tag + "|1|50|50", "甲" + tag + "|1|90|90", "备注|周末送" + tag }, Rows(site.Html, tag));
			Assert.Contains("<td>送货方式</td><td>邮寄</td>", site.Html);
			Assert.Contains("<td>支付方式</td><td>货到付款</td>", site.Html);
			Assert.Equal("230", Label(site.Html, "Num3"));

			site.Post(None, "Button4");
			Assert.Contains("OrderContent1.aspx", site.Url.AbsolutePath);
			// Button4 places the order and lands on OrderContent1.aspx with the new id in the
			// query string.
			long id = long.Parse(Regex.Match(site.Url.Query, "OrderId=(\\d+)").Groups[1].Value);
			Assert.Contains(id.ToString(), site.Html);
			var order = new rbOrder();
			order.Init(id.ToString());
			Assert.Equal(user + "|0|邮寄|货到付款|230|周末送" + tag, order.rbUserId + "|" + order.rbOrderStatus + "|" + order.rbOrderDeliver + "|" + order.rbOrderPayment + "|" + order.rbProductAllMoney + "|" + order.rbOrderInfo);
			Assert.Equal(new[] { a + "|1|90", b + "|1|50", a + "|1|90" }, order.Detail(id.ToString()).Tables[0].Rows.Cast<DataRow>().Select(r => r["RBProductId"] + "|" + r["RBProductNum"] + "|" + r["RBProductPrice"]));
			Assert.Empty(new rbTempStore().SleAll(user).Tables[0].Rows);
			var cart = Regex.Match(site.Get("Index.aspx"), "href=\"([^\"]*)\">购物车<").Groups[1].Value;
			Assert.Equal("0", Label(site.Get(cart), "Num1"));
			order.Del(id.ToString());
			new rbProduct().Del(a);
			new rbProduct().Del(b);
		}

		[Fact]
		public void TwoMembersCheckingOutInTheSameSecondGetAnOrderEach()
		{
			string tag = Tag();
			int a = NewProduct("丙" + tag, 30, 20);
			var sites = new[] { "甲" + tag, "乙" + tag }.Select(name =>
			{
				NewMember(name);
				var site = Login(name);
				site.Get("Shopping.aspx?ProductId=" + a);
				site.Post(None, "ImageButton3");
				site.Post(None, "Button2");
				site.Post(None, "Button2");
				return site;
			}).ToArray();
			// Sleeps to the start of the next second (at 0.300 s past it sleeps 700 ms), so both
			// posts most likely fall within one second.
			System.Threading.Thread.Sleep(1000 - DateTime.Now.Millisecond);
			var posts = sites.Select(site => new System.Threading.Thread(() => site.Post(None, "Button4"))).ToArray();
			foreach (var post in posts) post.Start();
			foreach (var post in posts) post.Join();
			foreach (var site in sites)
			{
				Assert.Contains("OrderContent1.aspx", site.Url.AbsolutePath);
				// Both posts must reach the order page; each order named in a URL is then removed.
				new rbOrder().Del(Regex.Match(site.Url.Query, "OrderId=(\\d+)").Groups[1].Value);
			}
			new rbProduct().Del(a);
		}

		[Fact]
		public void OrderDetailMarksPaidThenReceivedAndDeletes()
		{
			string tag = Tag();
			int user = NewMember(tag);
			int a = NewProduct("甲" + tag, 90, 80);
			// The order id comes from the tick count; a cart row of 2 × 90 and an order of 180 are
			// written directly, with no checkout.
			long id = DateTime.Now.Ticks;
			new rbTempStore().Add(new ArrayList { user, a, 2, 90, DateTime.Now });
			new rbOrder().Add(new ArrayList { id, user, 0, "送货上门", "银行汇款", 180, "", DateTime.Now });
			var site = Login(tag);
			string page = "OrderDetail.aspx?OrderId=" + id;
			site.Get(page);
			Assert.Equal(new[] { "甲" + tag + "|2|90|180" }, Rows(site.Html, tag));
			// Status 0 is ticked and locked, and status 1 is still open.
			Assert.Equal("checked disabled|", Box(site.Html, "Status0") + "|" + Box(site.Html, "Status1"));

			// received cannot be ticked before the order is shipped
			site.Post(new Dictionary<string, string> { { "Status4", "on" } }, "Submit2");
			Assert.Equal(0, Status(id));
			site.Post(new Dictionary<string, string> { { "Status1", "on" } }, "Submit2");
			Assert.Equal(1, Status(id));
			// Once the order is paid, status 1 is locked and received stays disabled.
			Assert.Equal("checked disabled| disabled", Box(site.Html, "Status1") + "|" + Box(site.Html, "Status4"));

			// Shipping states 2 and 3 are set through the ClassLib, after which received opens.
			new rbOrder().OrderUpStatus(new ArrayList { id, 2 });
			new rbOrder().OrderUpStatus(new ArrayList { id, 3 });
			site.Get(page);
			Assert.Equal("checked disabled|", Box(site.Html, "Status3") + "|" + Box(site.Html, "Status4"));
			site.Post(new Dictionary<string, string> { { "Status4", "on" } }, "Submit2");
			Assert.Equal(4, Status(id));
			Assert.Equal("checked disabled", Box(site.Html, "Status4"));

			// Submit1 deletes the order along with its detail lines.
			site.Post(None, "Submit1");
			Assert.Empty(new rbOrder().SleByUId(user).Tables[0].Rows);
			Assert.Empty(new rbOrder().Detail(id.ToString()).Tables[0].Rows);
			new rbProduct().Del(a);
		}
	}
}

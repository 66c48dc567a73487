/*
 * Tests for the public storefront pages, with categories, products, news and links created through
 * the ClassLib in the same shape as the shop's own code. Tag is set once per test class and added
 * to every name, so a run's rows are told apart from earlier runs without deleting them. AddClass
 * and AddProduct return the new ids by searching the stored rows for the unique name, and the
 * tests then match exact HTML fragments on the pages. EmptyNewsList deletes every class 1 article,
 * and BookCount reads the guestbook table directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using SeltaTo.ClassLib;
using Xunit;

namespace Tests
{
	// The storefront pages, data made through the ClassLib as the shop's own code makes it.
	public class StorefrontTests
	{
		static readonly string Tag = DateTime.Now.Ticks.ToString();

		// A category as the shop keeps it: Name is the path of names and Order the path of ids,
		// each ending in '|' ("家电|电视|", "3|7|"); the Order is set once the new id is known.
		static int AddClass(string name, int parent, int sourt)
		{
			var shopClass = new rbShopClass();
			string parentName = "", parentOrder = "";
			// A top-level category has an empty parent path and level 1.
			int level = 1;
			if (parent != 0)
			{
				// A child takes its parent's name path, order path and level plus one.
				shopClass.Init(parent);
				parentName = shopClass.rbShopClassName;
				parentOrder = shopClass.rbShopClassOrder;
				level = shopClass.rbShopClassLevel + 1;
			}
			// The category is added first, and its id is found among the parent's children by the
			// full name path; for parent "家电|" with order "3|" and a new id 7 the order becomes
			// "3|7|".
			Assert.Equal(0, shopClass.AddClass(sourt, parentName + name + "|", "", parent, level));
			foreach (DataRow r in shopClass.SelectByParent(parent).Tables[0].Rows)
				if ((string)r["RBShopClassName"] == parentName + name + "|")
				{
					int id = (int)r["RBShopClassId"];
					Assert.Equal(0, shopClass.UpdataByOrder(parentOrder + id + "|", id));
					return id;
				}
			throw new Exception("category not added: " + name);
		}

		// A product as Manage/ProductAdd.aspx.cs builds its list; flags are IsANew, IsASpe, IsAHots.
		static int AddProduct(string name, int classId, int sell, int spe, DateTime time)
		{
			var product = new rbProduct();
			// Prices, stock and sell count are passed as strings; spe goes to IsASpe, and the
			// picture paths are fixed strings for files that the test never creates.
			var al = new ArrayList { classId, 0, name, "X-1", "台", "300", "280", "250", "好用的" + name, "ProductPic/a.jpg", "ProductPic/b.jpg", "7", sell.ToString(), 0, 0, 0, 0, spe, 0, time };
			Assert.Equal(0, product.Add(al));
			foreach (DataRow r in product.SleAll().Tables[0].Rows)
				if ((string)r["RBProductName"] == name)
					return (int)r["RBProductId"];
			throw new Exception("product not added: " + name);
		}

		static string Between(string html, string from, string to)
		{
			// Returns the text from the first `from` up to the next `to`; if either marker is
			// missing, Substring throws ArgumentOutOfRangeException.
			int a = html.IndexOf(from), b = html.IndexOf(to, a + 1);
			return html.Substring(a, b - a);
		}

		[Fact]
		public void CategoriesWithChildrenShowOnIndexAndDirectory()
		{
			// a sort number below the others' puts these first among the 11 that Index shows
			int sourt = -(int)(DateTime.Now.Ticks / TimeSpan.TicksPerSecond % 1000000000);
			int a = AddClass("家电" + Tag, 0, sourt), b = AddClass("图书" + Tag, 0, sourt);
			int tv = AddClass("电视" + Tag, a, 0), novel = AddClass("小说" + Tag, b, 0);
			foreach (var page in new[] { "Index.aspx", "ProductClass.aspx" })
			{
				var html = new Site().Get(page);
				Assert.Contains("SeltaTo网上商城", html);
				Assert.Contains("ProductClassList.aspx?ClassId=" + a + "'><b>家电" + Tag + "</b>", html);
				Assert.Contains("ProductClassList.aspx?ClassId=" + b + "'><b>图书" + Tag + "</b>", html);
				Assert.Contains("ProductClassList.aspx?ClassId=" + tv + "'>电视" + Tag + "</a>", html);
				Assert.Contains("ProductClassList.aspx?ClassId=" + novel + "'>小说" + Tag + "</a>", html);
			}
		}

		[Fact]
		public void SpecialProductShowsInRecommendedBoxSpecialListAndBestSellers()
		{
			string name = "特价" + Tag;
			// A sell count of 2,000,000,000 puts the product at the top of the best sellers, and
			// spe 1 makes it special.
			int id = AddProduct(name, 0, 2000000000, 1, DateTime.Now);
			var site = new Site();
			var index = site.Get("Index.aspx");
			// It must appear in the box between myT and myR and not in the box between myR and
			// myDN.
			Assert.Contains(name, Between(index, "id=\"myT\"", "id=\"myR\""));
			Assert.DoesNotContain(name, Between(index, "id=\"myR\"", "id=\"myDN\""));
			var html = site.Get("ProductList.aspx?IsA=3");
			Assert.Contains("特价促销", html);
			Assert.Contains("Product.aspx?ProductId=" + id + "' target='_blank'>" + name + "</A>", html);
			// the best-seller box beside the list
			Assert.Contains("Product.aspx?ProductId=" + id + "\">" + name + "</a>", html);
			Assert.Contains("商品数：[", html);
		}

		[Fact]
		public void CategoryPageShowsPathAndTwentyProductsAPage()
		{
			int parent = AddClass("数码" + Tag, 0, 0), child = AddClass("相机" + Tag, parent, 0), other = AddClass("乐器" + Tag, 0, 0);
			var now = DateTime.Now;
			// The 21 products are dated 20 seconds ago up to now, so -21 is newest and -1 falls to
			// page 2 at 20 a page.
			for (int i = 1; i <= 21; i++)
				AddProduct("相机" + Tag + "-" + i, child, 0, 0, now.AddSeconds(i - 21));
			// A product in another category, one second newer, must not appear in the child's
			// list.
			AddProduct("吉他" + Tag, other, 0, 0, now.AddSeconds(1));
			var site = new Site();
			// The parent category's page also lists its child's products.
			Assert.Contains(">相机" + Tag + "-21</A>", site.Get("ProductClassList.aspx?ClassId=" + parent));
			var html = site.Get("ProductClassList.aspx?ClassId=" + child);
			Assert.DoesNotContain(">吉他" + Tag + "</A>", html);
			Assert.Contains(" >> <a class=mylinkwhite href='ProductClassList.aspx?ClassId=" + parent + "'>数码" + Tag + "</a> >> 相机" + Tag, html);
			Assert.Contains(">相机" + Tag + "-21</A>", html);
			Assert.DoesNotContain(">相机" + Tag + "-1</A>", html);
			var next = Regex.Match(html, "<A href='([^']*)'>下一页");
			// The next-page href is HTML-encoded, so it is decoded before comparing and before
			// following it.
			Assert.Equal("ProductClassList.aspx?ClassId=" + child + "&Page=2", WebUtility.HtmlDecode(next.Groups[1].Value));
			html = site.Get(WebUtility.HtmlDecode(next.Groups[1].Value));
			Assert.Contains("<font color='#ff0000'>[2]</font>", html);
			Assert.Contains(">相机" + Tag + "-1</A>", html);
		}

		[Fact]
		public void ProductPageShowsDetailsAndTakesReviews()
		{
			int parent = AddClass("服装" + Tag, 0, 0), child = AddClass("衬衫" + Tag, parent, 0);
			string name = "衬衫" + Tag + "号";
			int id = AddProduct(name, child, 0, 0, DateTime.Now);
			var site = new Site();
			Assert.Contains("没有相关记录", site.Get("RemarkList.aspx?ProductId=" + id));
			var html = site.Get("Product.aspx?ProductId=" + id);
			Assert.Contains(" >> <a class=mylinkwhite href='ProductClassList.aspx?ClassId=" + parent + "'>服装" + Tag + "</a> >> <a class=mylinkwhite href='ProductClassList.aspx?ClassId=" + child + "'>衬衫" + Tag + "</a> >> " + name, html);
			Assert.Contains("市场价：<S>￥300</S>元", html);
			Assert.Contains("会员价：<FONT color='red'>￥280</FONT>", html);
			Assert.Contains("VIP价：<FONT color='red'>￥250</FONT>", html);
			Assert.Contains("7 台", html);
			Assert.Contains("<a href='Index.aspx' target='_blank'>SeltaTo网上商城</a>", html);
			Assert.Contains("href=\"Shopping.aspx?ProductId=" + id + "\"", html);
			Assert.Contains("href=\"Favorite.aspx?ProductId=" + id + "\"", html);
			// The review is posted from the product page, and the ampersand must come back escaped
			// on the review list.
			html = site.Post(new Dictionary<string, string> { { "RemarkName", "小王" }, { "RemarkTitle", "评论" + Tag }, { "RemarkInfo", "质量好 & 实惠" } }, "Button1");
			Assert.Contains("操作成功！", html);
			html = site.Get("RemarkList.aspx?ProductId=" + id);
			Assert.Contains("评论" + Tag, html);
			Assert.Contains("质量好 &amp; 实惠", html);
			Assert.DoesNotContain("没有相关记录", html);
		}

		[Fact]
		public void NewsListLeadsToArticle()
		{
			string title = "新闻" + Tag;
			// A class 0 article, expected in the Index box between myDN and myDZ and on
			// NewsList.aspx?ClassId=0.
			Assert.Equal(0, new rbNews().Add(new ArrayList { 0, title, "<p>正文" + Tag + "</p>", "编辑部", DateTime.Now }));
			var site = new Site();
			Assert.Contains(title, Between(site.Get("Index.aspx"), "id=\"myDN\"", "id=\"myDZ\""));
			var html = site.Get("NewsList.aspx?ClassId=0");
			Assert.Contains("商家新闻", html);
			Assert.Contains("文章数：[", html);
			// The article id is read from its list link and then used to open the article itself.
			var id = Regex.Match(html, "NewsContent.aspx\\?NewsId=(\\d+)' >" + title).Groups[1].Value;
			html = site.Get("NewsContent.aspx?NewsId=" + id);
			Assert.Contains("<h2>" + title + "</h2>", html);
			Assert.Contains("作者：编辑部", html);
			Assert.Contains("<p>正文" + Tag + "</p>", html);
		}

		[Fact]
		public void EmptyNewsListSaysSoInsteadOfFailing()
		{
			var news = new rbNews();
			// Deletes every class 1 article, including any left by other tests, so the list is
			// empty.
			foreach (System.Data.DataRow row in news.SleByClassId(1).Tables[0].Rows)
				news.Del((int)row["RBNewsId"]);
			Assert.Contains("暂无主题", new Site().Get("NewsList.aspx?ClassId=1"));
		}

		[Fact]
		public void InfoPagesShowTheirTexts()
		{
			// Each help key must show its own title.
			var titles = new Dictionary<string, string> { { "flow", "购物流程" }, { "send", "送货方式" }, { "pay", "支付手段" }, { "trade", "交易说明" }, { "cent", "积分奖励" }, { "vip", "VIP特惠" }, { "safety", "安全常识" }, { "serve", "售后服务" }, { "law", "法律声明" }, { "problem", "常见问题" } };
			var site = new Site();
			foreach (var t in titles)
				Assert.Contains(t.Value, site.Get("Help.aspx?Help=" + t.Key));
			Assert.Contains("联系电话：010-12345678", site.Get("ContactUs.aspx"));
			Assert.Contains("注册会员须遵守本商城的各项规定。", site.Get("UserReg.aspx"));
			// Posting the agreement page's button leads on to UserReg1.aspx.
			site.Post(new Dictionary<string, string>(), "Button1");
			Assert.Equal("/UserReg1.aspx", site.Url.AbsolutePath);
		}

		[Fact]
		public void FriendPageShowsAddedLink()
		{
			Assert.Equal(0, new rbFriend().Add(new ArrayList { "友站" + Tag, "http://example.com/" + Tag, "logo.gif", 1, DateTime.Now }));
			var html = new Site().Get("Friend.aspx");
			Assert.Contains("href='http://example.com/" + Tag + "'target='_blank' >友站" + Tag + "</a>", html);
		}

		[Fact]
		public void GuestbookStoresMessageAndRefusesEmptyField()
		{
			var site = new Site();
			site.Get("Book.aspx");
			var values = new Dictionary<string, string> { { "myBookKind", "建议" }, { "myBookName", "小李" }, { "myBookEmail", "li@example.com" }, { "myBookTitle", "留言" + Tag }, { "myBookInfo", "" } };
			// An empty message body must be refused and store nothing.
			Assert.DoesNotContain("操作成功！", site.Post(values, "Button1"));
			Assert.Equal(0, BookCount("留言" + Tag));
			values["myBookInfo"] = "多上新品";
			Assert.Contains("操作成功！", site.Post(values, "Button1"));
			Assert.Equal(1, BookCount("留言" + Tag));
		}

		static int BookCount(string title)
		{
			using (var c = new SqlConnection(ConfigurationManager.AppSettings["strConn"]))
			{
				// Counts guestbook rows by title and kind with parameters, since the tests have no
				// ClassLib reader for them.
				var cmd = new SqlCommand("select count(*) from RBBook where RBBookTitle=@t and RBBookKind=@k", c);
				cmd.Parameters.AddWithValue("@t", title);
				cmd.Parameters.AddWithValue("@k", "建议");
				c.Open();
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		[Fact]
		public void SearchButtonsLandOnTrialNotice()
		{
			// the list pages fail on an empty list, so there is one special product to show
			AddProduct("搜索" + Tag, 0, 0, 1, DateTime.Now);
			// On each page, the ImageButton1 search post must land on XX-Rb.aspx with the trial
			// notice.
			foreach (var page in new[] { "Index.aspx", "ProductList.aspx?IsA=3", "ProductClassList.aspx", "Search.aspx" })
			{
				var site = new Site();
				site.Get(page);
				Assert.Contains("试用版未提供此功能。", site.Post(new Dictionary<string, string>(), "ImageButton1"));
				Assert.Equal("/XX-Rb.aspx", site.Url.AbsolutePath);
			}
			Assert.Contains("试用版未提供此功能。", new Site().Get("Manage/XX-Rb.aspx"));
			Assert.Contains("试用版未提供此功能。", new Site().Get("Manage/JALTEVIO-Norsatix.aspx"));
		}
	}
}

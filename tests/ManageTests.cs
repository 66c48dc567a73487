/*
 * End-to-end tests for the admin pages under Manage/ on the running site, driven through Site for
 * plain get, post and postback steps and through PostMultipart for file uploads. Each test creates
 * its own data through the ClassLib and then checks both the returned HTML and the stored rows.
 * Cleanup happens in finally blocks, so an assertion that fails partway still removes the members,
 * orders, products, categories and pictures the test added. The Info.xml test restores the file's
 * original bytes in the same way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using SeltaTo.ClassLib;
using Xunit;

namespace Tests
{
	// Manage/ pages: orders, news, products, members, the VIP text, trial notices.
	public class ManageTests
	{
		/// <summary>
		/// Resolves the src folder next to the tests folder from the path of this source file at
		/// compile time, so uploaded pictures and Info.xml are found without relying on the working
		/// directory.
		/// </summary>
		static string Src([CallerFilePath] string file = "")
		{
			return Path.Combine(Path.GetDirectoryName(file), "..", "src");
		}

		/// <summary>
		/// Adds a member through rbUser, expects Add to return 0, then reloads the member by name
		/// to learn the generated id.
		/// </summary>
		static int NewUser(string name)
		{
			var u = new rbUser();
			Assert.Equal(0, u.Add(new ArrayList { name, "pass123", name + "@x.cn", "张三", "110", "北京", "100000", "123", "456", "789", "男", "个人", DateTime.Now, DateTime.Now }));
			u.Init(name);
			return u.rbUserId;
		}

		static long NewOrder(int userId, int status)
		{
			// The current tick count is the order id, so orders made in different ticks get
			// different ids.
			long id = DateTime.Now.Ticks;
			// A rbTempStore row for the same user is added before the order itself.
			new rbTempStore().Add(new ArrayList { userId, 0, 3, 37, DateTime.Now });
			new rbOrder().Add(new ArrayList { id, userId, status, "送货上门", "银行汇款", 111, "尽快", DateTime.Now });
			return id;
		}

		static bool OrderExists(long id)
		{
			// Looks the order up by id in the full order table, not through any page.
			return new rbOrder().SleAll().Tables[0].Select("RBOrderId=" + id).Length > 0;
		}

		// The __doPostBack target of the DataGrid delete link in the row holding the given text.
		static string DeleteTarget(string html, string rowText)
		{
			// The tempered pattern `(?:(?!</tr>).)*` keeps the match inside one table row on both
			// sides of rowText, so a link in a neighbouring row is never picked.
			var row = Regex.Match(html, "<tr[^>]*>((?:(?!</tr>).)*" + Regex.Escape(rowText) + "(?:(?!</tr>).)*)</tr>", RegexOptions.Singleline);
			Assert.True(row.Success, rowText + " not listed");
			// The row is decoded first because the apostrophes inside __doPostBack may be
			// HTML-encoded; the first postback call in the row is taken as the delete link.
			return Regex.Match(WebUtility.HtmlDecode(row.Value), "__doPostBack\\('([^']*)'").Groups[1].Value;
		}

		// Gets the page, then posts its form back as multipart/form-data with the given values,
		// the button and the files (name, file name, bytes; an empty file name posts no file).
		static string PostMultipart(string path, IDictionary<string, string> values, string button, params Tuple<string, string, byte[]>[] files)
		{
			var client = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
			var url = new Uri(new Uri(Site.Root), path);
			// The GET and the POST share one HttpClient, whose default handler keeps cookies, so
			// the session set by the GET goes along with the POST.
			var html = client.GetStringAsync(url).Result;
			var form = new Dictionary<string, string>();
			// Hidden and text inputs, including the page's state fields, are copied with their
			// decoded values so the postback looks like one from the rendered form.
			foreach (Match m in Regex.Matches(html, "<input[^>]*type=\"(hidden|text)\"[^>]*>"))
			{
				var v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
				form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(v.Groups[1].Value);
			}
			// Caller values override scraped ones, and the button is posted with its own name as
			// its value.
			foreach (var v in values) form[v.Key] = v.Value;
			form[button] = button;
			var content = new MultipartFormDataContent();
			foreach (var f in form) Part(content, new StringContent(f.Value), "name=\"" + f.Key + "\"");
			// A file with an empty file name still adds a part, but with an empty filename and no
			// bytes.
			foreach (var f in files)
				Part(content, new ByteArrayContent(f.Item3), "name=\"" + f.Item1 + "\"; filename=\"" + f.Item2 + "\"");
			return client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;
		}

		static void Part(MultipartFormDataContent content, HttpContent part, string disposition)
		{
			// StringContent's default Content-Type is removed so that text fields go without one;
			// every file part is labelled image/png whatever its file name says.
			part.Headers.Remove("Content-Type");
			if (disposition.Contains("filename")) part.Headers.TryAddWithoutValidation("Content-Type", "image/png");
			// The disposition is added without validation so it is written exactly as built,
			// quotes and non-ASCII names included.
			part.Headers.TryAddWithoutValidation("Content-Disposition", "form-data; " + disposition);
			content.Add(part);
		}

		[Fact]
		public void OrderManageListsAMembersOrderAndDeletesIt()
		{
			// The name is the prefix plus at most twelve tick digits, so every run gets a new
			// member.
			var name = "om" + DateTime.Now.Ticks % 1000000000000;
			int uid = NewUser(name);
			// old is a second, fixed order id one above id, added later with a date in 2000.
			long id = NewOrder(uid, 0), old = id + 1;
			var extra = new List<long>();
			try
			{
				var site = new Site();
				site.Get("Manage/OrderManage.aspx");
				Assert.Contains("OrderDetail.aspx?OrderId=" + id, site.Html);
				Assert.Contains(name, site.Html);
				site.PostBack(DeleteTarget(site.Html, "OrderId=" + id), "");
				Assert.Contains("操作成功", site.Html);
				Assert.DoesNotContain("OrderId=" + id, site.Html);
				Assert.False(OrderExists(id));

				// the only order on the last page: once it is deleted the page before it is shown
				new rbOrder().Add(new ArrayList { old, uid, 0, "送货上门", "银行汇款", 1, "", new DateTime(2000, 1, 1) });
				int count = new rbOrder().SleAll().Tables[0].Rows.Count;
				// Adds orders until the total i is at least 21 and i % 20 == 1, so with 20 rows a
				// page the last page holds exactly one order; for example, count 35 adds 6 to
				// reach 41, giving pages 20, 20 and 1.
				for (int i = count; i < 21 || i % 20 != 1; i++)
					extra.Add(NewOrder(uid, 0));
				site.Get("Manage/OrderManage.aspx");
				// Clicks the pager link for the last page, (count + extra + 19) / 20; with 41
				// orders this is (41 + 19) / 20 = 3. The test relies on old, dated 2000, being the
				// single order listed there.
				site.PostBack(Regex.Match(WebUtility.HtmlDecode(site.Html), "__doPostBack\\('([^']*)',''\\)\">" + (count + extra.Count + 19) / 20 + "<").Groups[1].Value, "");
				site.PostBack(DeleteTarget(site.Html, "OrderId=" + old), "");
				Assert.False(OrderExists(old));
				// After the last page empties, a full page of 20 delete links must be shown
				// instead of an empty one.
				Assert.Equal(20, Regex.Matches(site.Html, ">删除<").Count);
			}
			finally
			{
				// Extra orders, both test orders and the member are deleted even if an assertion
				// failed.
				foreach (var e in extra)
					new rbOrder().Del(e.ToString());
				new rbOrder().Del(old.ToString());
				new rbOrder().Del(id.ToString());
				new rbUser().Del(uid);
			}
		}

		[Fact]
		public void OrderDetailMovesAPaidOrderToReceivedThenShippedAndDeletesIt()
		{
			var name = "od" + DateTime.Now.Ticks % 1000000000000;
			int uid = NewUser(name);
			// Status 1 is the starting state here; the Status2 box must be present and enabled for
			// it.
			long id = NewOrder(uid, 1);
			var order = new rbOrder();
			try
			{
				var site = new Site();
				site.Get("Manage/OrderDetail.aspx?OrderId=" + id);
				Assert.Contains(name, site.Html);
				Assert.Contains(">111<", site.Html);
				Assert.Matches("<input[^>]*name=\"Status2\"", site.Html);
				Assert.DoesNotMatch("<input[^>]*name=\"Status2\"[^>]*disabled|<input[^>]*disabled[^>]*name=\"Status2\"", site.Html);
				// Each Submit2 post moves the order one step, first to 2 and then to 3, reading
				// the stored status after each step.
				site.Post(new Dictionary<string, string> { { "Status2", "on" } }, "Submit2");
				Assert.Contains("操作成功", site.Html);
				order.Init(id.ToString());
				Assert.Equal(2, order.rbOrderStatus);
				site.Post(new Dictionary<string, string> { { "Status3", "on" } }, "Submit2");
				order.Init(id.ToString());
				Assert.Equal(3, order.rbOrderStatus);
				// Submit1 deletes the order from the detail page.
				site.Post(new Dictionary<string, string>(), "Submit1");
				Assert.Contains("操作成功", site.Html);
				Assert.False(OrderExists(id));
			}
			finally
			{
				order.Del(id.ToString());
				new rbUser().Del(uid);
			}
		}

		[Fact]
		public void PSubAddStoresAnArticleThatNewsListShows()
		{
			var title = "测试文章" + DateTime.Now.Ticks;
			var site = new Site();
			site.Get("Manage/PSubAdd.aspx");
			site.Post(new Dictionary<string, string> { { "myNewsTitle", title }, { "myNewsName", "管理员" }, { "myNewsInfo", "<p>正文</p>" } }, "Button1");
			Assert.Contains("操作成功", site.Html);
			// The article is found by its unique title among class 1 news, the class that
			// NewsList.aspx?ClassId=1 shows.
			var rows = new rbNews().SleByClassId(1).Tables[0].Select("RBNewsTitle='" + title + "'");
			try
			{
				Assert.Single(rows);
				// The HTML body must be stored exactly as posted.
				Assert.Equal("<p>正文</p>", rows[0]["RBNewsInfo"]);
				Assert.Contains(title, new Site().Get("NewsList.aspx?ClassId=1"));
			}
			finally
			{
				foreach (var r in rows) new rbNews().Del((int)r["RBNewsId"]);
			}
		}

		[Fact]
		public void ProductAddStoresAProductWithPicturesAndFlagsOrAnswersWhatIsMissing()
		{
			var name = "测试类" + DateTime.Now.Ticks;
			var shopClass = new rbShopClass();
			// The category is stored with a name ending in '|' and, once its id is known, an order
			// string of the id plus '|'.
			Assert.Equal(0, shopClass.AddClass(0, name + "|", "", 0, 1));
			// The first column of the matching row is taken as the new id.
			int classId = (int)shopClass.SelectByParent(0).Tables[0].Select("RBShopClassName='" + name + "|'")[0][0];
			shopClass.UpdataByOrder(classId + "|", classId);
			var small = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");
			// A 300-byte second picture that starts with the small image and is padded with zeros,
			// so the two stored files can be told apart and compared byte for byte.
			var big = new byte[300];
			Array.Copy(small, big, small.Length);
			DataRow[] rows = new DataRow[0];
			try
			{
				Assert.Contains("ProductAdd.aspx?ClassId=" + classId + "'>" + name, new Site().Get("Manage/ProductAdd.aspx?ClassId=0"));
				var values = new Dictionary<string, string> {
					{ "myName", "商品" + name }, { "myCards", "X1" }, { "myUnit", "个" }, { "myPrice", "120" }, { "myUserPrice", "100" },
					{ "myVipPrice", "90" }, { "myStack", "5" }, { "mySell", "0" }, { "myInfo", "介绍" }, { "myIsNew", "on" }, { "myIsHot", "on" } };
				var pic = Tuple.Create("Pic", "a.png", small);
				var bigPic = Tuple.Create("BigPic", "b.png", big);
				var none = Tuple.Create("Pic", "", new byte[0]);
				// Category 0 is refused, as is a missing picture and a picture named .txt even
				// though its bytes and content type are PNG.
				Assert.Contains("请选择商品类别", PostMultipart("Manage/ProductAdd.aspx?ClassId=0", values, "Button1", pic, bigPic));
				Assert.Contains("你没有选择商品图片", PostMultipart("Manage/ProductAdd.aspx?ClassId=" + classId, values, "Button1", none, bigPic));
				Assert.Contains("商品图片只能是", PostMultipart("Manage/ProductAdd.aspx?ClassId=" + classId, values, "Button1", Tuple.Create("Pic", "a.txt", small), bigPic));
				// None of the refused posts may have stored a product.
				Assert.Empty(new rbProduct().SleAll().Tables[0].Select("RBProductName='商品" + name + "'"));
				Assert.Contains("操作成功", PostMultipart("Manage/ProductAdd.aspx?ClassId=" + classId, values, "Button1", pic, bigPic));
				rows = new rbProduct().SleAll().Tables[0].Select("RBProductName='商品" + name + "'");
				Assert.Single(rows);
				var p = rows[0];
				Assert.Equal(classId, (int)p["RBProductClassId"]);
				Assert.Equal(100, (int)p["RBProductUserPrice"]);
				// The posted myIsNew and myIsHot set those flags, and the unposted special flag
				// stays 0.
				Assert.Equal(new[] { 1, 0, 1 }, new[] { (int)p["RBProductIsANew"], (int)p["RBProductIsASpe"], (int)p["RBProductIsAHots"] });
				// Stored picture paths are relative to src, so the saved files are read back from
				// there and compared with what was sent.
				Assert.StartsWith("ProductPic/Pic", (string)p["RBProductPic"]);
				Assert.Equal(small, File.ReadAllBytes(Path.Combine(Src(), (string)p["RBProductPic"])));
				Assert.Equal(big, File.ReadAllBytes(Path.Combine(Src(), (string)p["RBProductBigPic"])));
			}
			finally
			{
				foreach (var r in rows)
				{
					// Both picture files are deleted before the product row, and the category is
					// deleted last.
					File.Delete(Path.Combine(Src(), (string)r["RBProductPic"]));
					File.Delete(Path.Combine(Src(), (string)r["RBProductBigPic"]));
					new rbProduct().Del((int)r["RBProductId"]);
				}
				shopClass.DelById(classId);
			}
		}

		[Fact]
		public void UserMangeListsAMemberAndDeletesIt()
		{
			var name = "um" + DateTime.Now.Ticks % 1000000000000;
			int uid = NewUser(name);
			try
			{
				var site = new Site();
				site.Get("Manage/UserMange.aspx");
				Assert.Contains("UserDetail.aspx?UserId=" + uid + "\">" + name, site.Html);
				// The closing quote in the row text stops UserId=12 from matching the row of
				// UserId=123.
				site.PostBack(DeleteTarget(site.Html, "UserId=" + uid + "\""), "");
				Assert.Contains("操作成功", site.Html);
				Assert.False(new rbUser().CheckUserName(name));
			}
			finally
			{
				new rbUser().Del(uid);
			}
		}

		[Fact]
		public void UserDetailDisablesEnablesMakesVipAndAddsPointsAndCoins()
		{
			var name = "ud" + DateTime.Now.Ticks % 1000000000000;
			int uid = NewUser(name);
			var u = new rbUser();
			try
			{
				var site = new Site();
				site.Get("Manage/UserDetail.aspx?UserId=" + uid);
				Assert.Contains(name, site.Html);
				// The enable button jihuo is shown only once the member has been disabled with
				// zhuxiao.
				Assert.DoesNotContain("name=\"jihuo\"", site.Html);
				site.Post(new Dictionary<string, string>(), "zhuxiao");
				u.Init(uid);
				Assert.Equal(0, u.rbUserIsView);
				Assert.Contains("name=\"jihuo\"", site.Html);
				site.Post(new Dictionary<string, string>(), "jihuo");
				site.Post(new Dictionary<string, string>(), "vip");
				u.Init(uid);
				Assert.Equal(new[] { 1, 1 }, new[] { u.rbUserIsView, u.rbUserIsVip });
				site.Post(new Dictionary<string, string>(), "novip");
				// The exact 15 and 7 expected afterwards rely on a new member starting with 0
				// points and 0 coins.
				site.Post(new Dictionary<string, string> { { "Cent", "15" } }, "Button4");
				site.Post(new Dictionary<string, string> { { "Money1", "7" } }, "Button3");
				Assert.Contains("操作成功", site.Html);
				u.Init(uid);
				Assert.Equal(new[] { 0, 15, 7 }, new[] { u.rbUserIsVip, u.rbUserCent, u.rbUserRb });
			}
			finally
			{
				u.Del(uid);
			}
		}

		[Fact]
		public void SystemInfoVipApplySavesTheTextIntoInfoXml()
		{
			var file = Path.Combine(Src(), "Include", "Info.xml");
			// The file's bytes are kept and written back in finally, so the test does not leave
			// its text in Info.xml.
			var original = File.ReadAllBytes(file);
			var text = "VIP申请说明" + DateTime.Now.Ticks;
			var info = new Info();
			info.GetVipApply(file);
			try
			{
				var site = new Site();
				site.Get("Manage/SystemInfoVipApply.aspx");
				// The page must first show the text currently stored in the file.
				Assert.Contains(info.rbVipApply, site.Html);
				site.Post(new Dictionary<string, string> { { "myInfo", text } }, "Button1");
				Assert.Contains("操作成功", site.Html);
				// A fresh Site reads the saved text back, and GetVipApply must then read the same
				// text from the file.
				Assert.Contains(text, new Site().Get("Manage/SystemInfoVipApply.aspx"));
				info.GetVipApply(file);
				Assert.Equal(text, info.rbVipApply);
			}
			finally
			{
				File.WriteAllBytes(file, original);
			}
		}

		[Fact]
		public void TrialPagesLandOnTheTrialNotice()
		{
			var site = new Site();
			site.Get("Manage/ProductManage.aspx");
			// These admin pages send the browser to trial notice pages instead of showing their
			// own content.
			Assert.EndsWith("/Manage/JALTEVIO-Norsatix.aspx", site.Url.AbsolutePath);
			site.Get("Manage/ProductUp.aspx");
			Assert.EndsWith("/Manage/JALTEVIO-Norsatix.aspx", site.Url.AbsolutePath);
			site.Get("Manage/VipManage.aspx");
			Assert.EndsWith("/Manage/XX-Rb.aspx", site.Url.AbsolutePath);
		}
	}
}

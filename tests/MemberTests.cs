/*
 * Tests for the member pages on the running site: registration, login and logout, profile, orders
 * and favorites. Each test makes its own member through rbUser with a unique name from Name, then
 * logs in through User.aspx with Login and checks the pages that follow and the stored rows. The
 * static counter n is shared by Name and Order, so values made in the same tick still differ. No
 * test removes the rows it adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using SeltaTo.ClassLib;
using Xunit;

namespace Tests
{
	// Member pages on the started shop; each test makes its own members.
	public class MemberTests
	{
		const string LoginError = "你的用户名或密码有错或你的帐号被注销";
		static int n;

		static string Name(string prefix)
		{
			// The first five tick digits are dropped to shorten the name, and the counter is added
			// to separate calls made in the same tick.
			return prefix + DateTime.Now.Ticks.ToString().Substring(5) + (++n);
		}

		static Dictionary<string, string> D(params string[] kv)
		{
			var d = new Dictionary<string, string>();
			// Reads the arguments as key, value pairs; an odd count throws when the last key has
			// no value.
			for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
			return d;
		}

		// A member added through the library, last logged in long ago; password "pw123".
		static int Member(string name)
		{
			var old = new DateTime(2000, 1, 1);
			new rbUser().Add(new ArrayList { name, "pw123", name + "@example.com", "张三", "110", "北京路1号", "100080", "010-1234", "", "", "男", "个人", old, old });
			var u = new rbUser();
			u.Init(name);
			return u.rbUserId;
		}

		static Site Login(string name, string pass)
		{
			var s = new Site();
			s.Get("User.aspx");
			// Posts the login form with the image button, so the returned Site is logged in when
			// the credentials are accepted.
			s.Post(D("myUserName", name, "myUserPass", pass), "ImageButton2");
			return s;
		}

		static long Order(int userId, int money)
		{
			// The counter is added to the ticks so two orders made in one tick get different ids.
			long id = DateTime.Now.Ticks + (++n);
			new rbOrder().Add(new ArrayList { id, userId, 0, "送货上门", "货到付款", money, "", DateTime.Now });
			return id;
		}

		static int Product(string name)
		{
			new rbProduct().Add(new ArrayList { 0, 0, name, "", "件", 100, 90, 80, "", "", "", 5, 0, 0, 0, 0, 0, 0, 0, DateTime.Now });
			// Returns the id of the first row with the name, which Name keeps unique; throws if
			// Add stored nothing.
			foreach (DataRow r in new rbProduct().SleAll().Tables[0].Rows)
				if (r["RBProductName"].ToString() == name) return Convert.ToInt32(r["RBProductId"]);
			throw new Exception("product not added");
		}

		[Fact]
		public void RegisterStoresMemberRefusesTakenNameAndBadFields()
		{
			var name = Name("r");
			var form = D("myName", name, "myPass", "pw1", "myPassRe", "pw1", "myEmail", "a@b.com", "myRealName", "李四",
				"myAddress", "上海路2号", "myMail", "200000", "myTell", "021-555", "mySex", "女", "myKind", "企业");
			var s = new Site();
			s.Get("UserReg1.aspx");
			Assert.Contains("操作成功", s.Post(form, "Button1"));
			var u = new rbUser();
			u.Init(name);
			Assert.Equal("女", u.rbUserSex);
			Assert.Equal("上海路2号", u.rbUserAddress);
			Assert.Equal("企业", u.rbUserKind);
			// The stored password must work for a login check.
			Assert.True(u.CheckUserLogin(name, "pw1"));

			s.Get("UserReg1.aspx");
			Assert.Contains("用户名已被注册", s.Post(form, "Button1"));

			// a missing required field, passwords that differ, a malformed e-mail: nothing stored
			foreach (var bad in new[] { D("myTell", ""), D("myPassRe", "pw2"), D("myEmail", "ab.com") })
			{
				// Each bad case copies the good form and gets a fresh name, so only the one bad
				// field can cause the refusal.
				var f = new Dictionary<string, string>(form);
				f["myName"] = Name("r");
				foreach (var kv in bad) f[kv.Key] = kv.Value;
				s.Get("UserReg1.aspx");
				Assert.DoesNotContain("操作成功", s.Post(f, "Button1"));
				// A refused form must leave no member with that name.
				Assert.False(u.CheckUserName(f["myName"]));
			}
		}

		[Fact]
		public void LoginOnUserPageAddsPointsAndRefusesWrongPasswordOrDisabledMember()
		{
			var name = Name("l");
			int id = Member(name);
			var before = new rbUser();
			before.Init(name);
			Assert.Contains("登录成功", Login(name, "pw123").Html);
			var after = new rbUser();
			after.Init(name);
			// A successful login adds 20 points and one login to the counts read just before it.
			Assert.Equal(before.rbUserCent + 20, after.rbUserCent);
			Assert.Equal(before.rbUserLoginTimes + 1, after.rbUserLoginTimes);
			Assert.True(after.rbUserLastLoginTime > DateTime.Now.AddHours(-1));

			Assert.Contains(LoginError, Login(name, "wrong").Html);
			// Sets the member's view flag to 0, the state the admin disable button sets, after
			// which even the right password must be refused.
			new rbUser().UserUpView(new ArrayList { id, 0 });
			var html = Login(name, "pw123").Html;
			Assert.Contains(LoginError, html);
			Assert.DoesNotContain("登录成功", html);
		}

		[Fact]
		public void IndexLoginBoxLandsOnUserPageLoggedIn()
		{
			var name = Name("i");
			Member(name);
			var s = new Site();
			s.Get("Index.aspx");
			s.Post(D("myUserName", name, "myUserPass", "pw123"), "ImageButton2");
			Assert.EndsWith("/User.aspx", s.Url.AbsolutePath);
			Assert.Contains("登录成功", s.Html);
		}

		[Fact]
		public void LogoutEndsTheSession()
		{
			var name = Name("o");
			Member(name);
			var s = Login(name, "pw123");
			s.Get("UserLogout.aspx");
			Assert.EndsWith("/Index.aspx", s.Url.AbsolutePath);
			Assert.Contains("你尚未登录", s.Get("User.aspx"));
			Assert.Contains("你还没有登录", s.Get("UserLogout.aspx"));
		}

		[Fact]
		public void InfoPageShowsOrderMoneyAndFavoriteCount()
		{
			var name = Name("f");
			int id = Member(name);
			Order(id, 123);
			Order(id, 77);
			new rbFavorite().Add(new ArrayList { Product(Name("p")), id, DateTime.Now });
			var html = Login(name, "pw123").Get("UserInfo.aspx");
			// myF shows the sum of the member's orders, 123 + 77 = 200, and myM shows the one
			// favorite.
			Assert.Matches("id=\"myF\"[^>]*>200<", html);
			Assert.Matches("id=\"myM\"[^>]*>1<", html);
		}

		[Fact]
		public void ProfilePageSavesChangedAddress()
		{
			var name = Name("u");
			int id = Member(name);
			var s = Login(name, "pw123");
			Assert.Contains("北京路1号", s.Get("UserUpInfo.aspx"));
			// Only the address and sex are posted; the real name must keep its stored value.
			Assert.Contains("操作成功", s.Post(D("myAddress", "南京路9号", "mySex", "女"), "Button1"));
			var u = new rbUser();
			u.Init(id);
			Assert.Equal("南京路9号", u.rbUserAddress);
			Assert.Equal("女", u.rbUserSex);
			Assert.Equal("张三", u.rbUserRealName);
		}

		[Fact]
		public void MyOrdersListsTheMembersOrder()
		{
			var name = Name("d");
			long order = Order(Member(name), 456);
			var html = Login(name, "pw123").Get("UserOrder.aspx");
			Assert.Contains("OrderId=" + order, html);
			Assert.Contains(">456<", html);
			// A new order with status 0 shows the unprocessed status text.
			Assert.Contains("未作任何处理", html);
		}

		[Fact]
		public void FavoriteAddsListsPagesAndDeletes()
		{
			var name = Name("v");
			int id = Member(name);
			var product = Name("p");
			int pid = Product(product);
			var s = Login(name, "pw123");
			// Opening Favorite.aspx with a ProductId adds that product, making the member's count
			// 1.
			Assert.Contains(product, s.Get("Favorite.aspx?ProductId=" + pid));
			Assert.Equal(1, new rbUser().SleMCount(id));
			Assert.Contains("Favorite.aspx", s.Get("UserFavrite.aspx"));

			// ten older favorites: the new one heads page 1 of 10, page 2 holds one row
			for (int i = 1; i <= 10; i++)
				new rbFavorite().Add(new ArrayList { -i, id, DateTime.Now.AddDays(-1) });
			Assert.Contains(product, s.Get("Favorite.aspx"));
			s.PostBack(Target(s.Html, ">2</a>"), "");
			Assert.DoesNotContain(product, s.Html);
			Assert.Single(Regex.Matches(s.Html, ">删除</a>"));
			s.PostBack(Target(s.Html, ">1</a>"), "");
			Assert.Contains(product, s.Html);

			// Takes the first postback after the product's link, the delete link in its row,
			// whether the apostrophe is raw or encoded.
			var row = Regex.Match(s.Html, "ProductId=" + pid + "\".*?__doPostBack\\((?:'|&#39;)([^'&]*)", RegexOptions.Singleline);
			Assert.Contains("操作成功", s.PostBack(row.Groups[1].Value, ""));
			Assert.DoesNotContain(product, s.Html);
			Assert.Equal(10, new rbUser().SleMCount(id));
		}

		static string Target(string html, string link)
		{
			// The link text must directly follow the closing quote of the href, so ">2</a>" picks
			// the pager link for page 2; both quote forms are accepted.
			return Regex.Match(html, "__doPostBack\\((?:'|&#39;)([^'&]*)(?:'|&#39;),(?:'|&#39;)(?:'|&#39;)\\)\"" + link).Groups[1].Value;
		}

		[Fact]
		public void MemberPagesSendLoggedOutVisitorToLogin()
		{
			// Each member page sent to a logged-out visitor must land on User.aspx with the
			// not-logged-in notice.
			foreach (var page in new[] { "UserInfo.aspx", "UserUpInfo.aspx", "UserOrder.aspx", "UserFavrite.aspx", "Favorite.aspx" })
			{
				var s = new Site();
				s.Get(page);
				Assert.EndsWith("/User.aspx", s.Url.AbsolutePath);
				Assert.Contains("你尚未登录", s.Html);
			}
		}
	}
}

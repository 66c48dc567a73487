/*
 * Exercises ClassLib methods directly: categories with their '|'-joined id paths, SelectMaxId on
 * an empty table, news, links, reviews, manager login, the XML shop config, product lists, and
 * member password and VIP changes. Names are made unique with a suffix or a computed id. Rows are
 * removed in finally blocks, and ClassLibTests.Sql writes what no ClassLib call writes.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using SeltaTo.ClassLib;
using Xunit;

namespace Tests
{
	// ClassLib calls no page makes, called as a caller of SeltaTo.dll makes them.
	public class LibraryTests
	{
		static SqlParameter P(string name, object value)
		{
			return new SqlParameter(name, value);
		}

		// A category added the way its callers add one: the new id is SelectMaxId, then the id path is set.
		static int NewClass(string name, int parent, int level, string parentOrder)
		{
			var c = new rbShopClass();
			// AddClass gives 0 when the category is added and 1 for a name already in use.
			Assert.Equal(0, c.AddClass(1, name, "", parent, level));
			int id = c.SelectMaxId();
			// The id path is the parent's path plus the new id and '|': root 7 gets "7|", and its
			// child 8 gets "7|8|".
			Assert.Equal(0, c.UpdataByOrder(parentOrder + id + "|", id));
			return id;
		}

		static string Names(DataSet d)
		{
			return string.Join(",", d.Tables[0].Rows.Cast<DataRow>().Select(r => r["RBProductName"]));
		}

		[Fact]
		public void CategoriesAreAddedReadChangedAndDeleted()
		{
			var c = new rbShopClass();
			string s = ClassLibTests.Suffix(), name = "家电" + s + "|";
			int id = 0, kid = 0;
			try
			{
				id = NewClass(name, 0, 1, "");
				Assert.Equal(1, c.AddClass(1, name, "", 0, 1));
				kid = NewClass(name + "电视|", id, 2, id + "|");
				Assert.Single(c.SelectByLevel(1).Tables[0].Select("RBShopClassId=" + id));
				Assert.Empty(c.SelectByLevel(2).Tables[0].Select("RBShopClassId=" + id));
				var kids = c.SelectByParent(id).Tables[0];
				Assert.Equal(1, kids.Rows.Count);
				Assert.Equal(kid, kids.Rows[0]["RBShopClassId"]);
				Assert.Equal(id + "|" + kid + "|", kids.Rows[0]["RBShopClassOrder"]);
				Assert.Equal(name, c.SelectById(id).Tables[0].Rows[0]["RBShopClassName"]);
				// keeping its own name changes the sort alone; another category's name is refused
				Assert.Equal(0, c.Update(name, 3, id));
				Assert.Equal(3, c.SelectById(id).Tables[0].Rows[0]["RBShopClassSourt"]);
				// The child's name, already taken by another category, is refused with 1.
				Assert.Equal(1, c.Update(name + "电视|", 5, id));
				Assert.Equal(0, c.Update("电器" + s + "|", 5, id));
				// UpdataByOrder stores the given path as it is, here with 9 put in front.
				Assert.Equal(0, c.UpdataByOrder("9|" + id + "|", id));
				c.Init(id);
				Assert.Equal("电器" + s + "|", c.rbShopClassName);
				Assert.Equal(5, c.rbShopClassSourt);
				Assert.Equal("9|" + id + "|", c.rbShopClassOrder);
				Assert.Equal(0, c.rbShopClassParent);
				Assert.Equal(1, c.rbShopClassLevel);
				Assert.Equal(0, c.DelById(id));
				Assert.Equal(0, c.SelectById(id).Tables[0].Rows.Count);
			}
			finally
			{
				// The child goes before its parent; an id left at 0 when creation failed is passed
				// on as it is.
				c.DelById(kid);
				c.DelById(id);
			}
		}

		[Fact]
		public void SelectMaxIdGivesZeroOnAnEmptyTable()
		{
			// the table is shared: keep its rows, empty it, then put the same rows back with their ids
			var saved = ClassLibTests.Sql("select * from RBShopClass");
			// With no rows the maximum is taken as 0, so the delete below removes nothing.
			object max = saved.Rows.Count == 0 ? 0 : saved.Compute("max(RBShopClassId)", "");
			try
			{
				// Only rows up to the saved maximum go, so the restore puts back exactly what was
				// taken.
				ClassLibTests.Sql("delete from RBShopClass where RBShopClassId<=@M", P("@M", max));
				Assert.Equal(0, new rbShopClass().SelectMaxId());
			}
			finally
			{
				foreach (DataRow r in saved.Rows)
					ClassLibTests.Sql("insert into RBShopClass (RBShopClassId, RBShopClassSourt, RBShopClassName, RBShopClassOrder, RBShopClassParent, RBShopClassLevel) values (@p0, @p1, @p2, @p3, @p4, @p5)",
						Enumerable.Range(0, 6).Select(i => P("@p" + i, r[i])).ToArray());
			}
			Assert.Equal(saved.Rows.Count, ClassLibTests.Sql("select * from RBShopClass where RBShopClassId<=@M", P("@M", max)).Rows.Count);
		}

		[Fact]
		public void NewsLinksAndReviewsAreChangedAndDeleted()
		{
			string s = ClassLibTests.Suffix();
			var n = new rbNews();
			Assert.Equal(0, n.Add(new ArrayList { 0, "新闻" + s, "内容", "作者", DateTime.Now }));
			// The new item is found by its title among the items of class 0; Select gives an empty
			// array, and [0] then throws, if it is missing.
			int nid = (int)n.SleByClassId(0).Tables[0].Select("RBNewsTitle='新闻" + s + "'")[0]["RBNewsId"];
			var when = new DateTime(2020, 1, 2, 3, 4, 5);
			// Up takes id, class, title, text, name and time, and moves the item to class 1.
			Assert.Equal(0, n.Up(new ArrayList { nid, 1, "公告" + s, "新的内容", "编辑", when }));
			n.Init(nid);
			Assert.Equal(new object[] { 1, "公告" + s, "新的内容", "编辑", when }, new object[] { n.rbClassId, n.rbNewsTitle, n.rbNewsInfo, n.rbNewsName, n.rbNewsTime });
			Assert.Equal(0, n.Del(nid));
			Assert.Empty(n.SleByClassId(1).Tables[0].Select("RBNewsId=" + nid));

			var f = new rbFriend();
			Assert.Equal(0, f.Add(new ArrayList { "友站" + s, "http://f" + s + ".cn/", "logo.gif", 1, DateTime.Now }));
			var top = f.SleTop20().Tables[0];
			// SleTop20 gives at most 20 links, and the new one must be among them for the lookup
			// below.
			Assert.True(top.Rows.Count <= 20);
			int fid = (int)top.Select("RBFriendTitle='友站" + s + "'")[0]["RBFriendId"];
			Assert.Equal(0, f.Del(fid));
			Assert.Empty(f.SleTop20().Tables[0].Select("RBFriendId=" + fid));

			// reviews of products that exist nowhere else, so DelByPId touches only this test's rows
			var r = new rbRemark();
			// Ticks % 100000000 lies in 0 to 99999999, so pid runs from -100000001 to -2 and other
			// = pid + 1 is negative too: 345 gives -347 and -346.
			int pid = -(int)(DateTime.Now.Ticks % 100000000) - 2, other = pid + 1;
			foreach (var t in new[] { "好评", "差评" })
				Assert.Equal(0, r.Add(new ArrayList { pid, "张三", t + s, "很好用", DateTime.Now }));
			r.Add(new ArrayList { other, "李四", "别的" + s, "一般", DateTime.Now });
			var all = r.SleAll().Tables[0];
			Assert.Equal(2, all.Select("RBProductId=" + pid).Length);
			int rid = (int)all.Select("RBRemarkTitle='好评" + s + "'")[0]["RBRemarkId"];
			r.Init(rid);
			Assert.Equal(new object[] { pid, "张三", "很好用" }, new object[] { r.rbProductId, r.rbRemarkName, r.rbRemarkInfo });
			Assert.Equal(0, r.Del(rid));
			// Deleting one of the two reviews leaves one; DelByPId then removes the rest but not
			// the other product's review.
			Assert.Equal(1, r.SleByPId(pid).Tables[0].Rows.Count);
			Assert.Equal(0, r.DelByPId(pid));
			Assert.Equal(0, r.SleByPId(pid).Tables[0].Rows.Count);
			Assert.Equal(1, r.SleByPId(other).Tables[0].Rows.Count);
			r.DelByPId(other);
		}

		[Fact]
		public void ManagerLogsInReadsBackAndChangesPassword()
		{
			// no procedure adds managers: the row is written here, the password hashed as strMd5 hashes it
			// and sent as NVarChar(20), as the ClassLib sends it
			string name = "管理" + ClassLibTests.Suffix();
			ClassLibTests.Sql("insert into RBManager (RBManagerName, RBManagerPass) values (@N, @P)", P("@N", name),
				new SqlParameter("@P", SqlDbType.NVarChar, 20) { Value = rbFunctions.strMd5("admin1") });
			int id = (int)ClassLibTests.Sql("select RBManagerId from RBManager where RBManagerName=@N", P("@N", name)).Rows[0][0];
			try
			{
				var m = new rbManager();
				// Login gives the manager's id for a right password and 0 for a wrong one.
				Assert.Equal(id, m.Login(name, "admin1"));
				Assert.Equal(0, m.Login(name, "admin2"));
				m.Init(id);
				Assert.Equal(name, m.rbManagerName);
				// ManagerUp takes id, name and new password; afterwards only the new password logs
				// in.
				Assert.Equal(0, m.ManagerUp(new ArrayList { id, name, "admin2" }));
				Assert.Equal(id, m.Login(name, "admin2"));
				Assert.Equal(0, m.Login(name, "admin1"));
			}
			finally
			{
				ClassLibTests.Sql("delete from RBManager where RBManagerId=@I", P("@I", id));
			}
		}

		static string Src([CallerFilePath] string file = "")
		{
			// CallerFilePath fills in this source file's path at compile time, so src is found
			// beside the tests folder.
			return Path.Combine(Path.GetDirectoryName(file), "..", "src");
		}

		[Fact]
		public void ConfigUpWritesTheShopSettingsBack()
		{
			string file = Path.Combine(Path.GetTempPath(), "Config" + ClassLibTests.Suffix() + ".xml");
			// Works on a copy in the temp folder, so the shop's own Config.xml is never changed.
			File.Copy(Path.Combine(Src(), "Include", "Config.xml"), file);
			try
			{
				var c = new rbShopConfig(file);
				string tell = c.rbShopTell;
				c.rbShopName = "新名商城";
				c.ConfigUp(file);
				var again = new rbShopConfig(file);
				Assert.Equal("新名商城", again.rbShopName);
				// A setting that was not touched keeps its value after the write.
				Assert.Equal(tell, again.rbShopTell);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void ProductsOfACategoryAndItsChildrenFlagsAndDelete()
		{
			string s = ClassLibTests.Suffix();
			var c = new rbShopClass();
			var p = new rbProduct();
			// Gives a shop id from 1000 to 100000999, taken from the tick count.
			int shop = (int)(DateTime.Now.Ticks % 100000000) + 1000; // a shop of its own: the flag lists hold only these products
			int a = 0, b = 0, x = 0;
			try
			{
				a = NewClass("数码" + s + "|", 0, 1, "");
				b = NewClass("数码" + s + "|相机|", a, 2, a + "|");
				x = NewClass("图书" + s + "|", 0, 1, "");
				// Each entry holds category, name and the new, hot and special flags; they go to
				// list positions 13, 15 and 14, as the three flag lists below confirm.
				foreach (var q in new[] { new object[] { a, "甲", 1, 0, 0 }, new object[] { b, "乙", 0, 1, 0 }, new object[] { x, "丙", 0, 0, 1 } })
					Assert.Equal(0, p.Add(new ArrayList { q[0], shop.ToString(), q[1] + s, "型号", "个", 100, 90, 80, "说明", "", "", 10, 0, q[2], q[4], q[3], 0, 0, 0, DateTime.Now }));
				// The list for a's path also takes in the product of its child b, whose path
				// starts with it.
				Assert.Equal("乙" + s + ",甲" + s, Names(p.SleByClassId(a + "|")));
				Assert.Equal("乙" + s, Names(p.SleByClassId(a + "|" + b + "|")));
				Assert.Equal("甲" + s, Names(p.SleByShopId_IsNew(shop)));
				Assert.Equal("乙" + s, Names(p.SleByShopId_IsHots(shop)));
				Assert.Equal("丙" + s, Names(p.SleByShopId_IsSpe(shop)));
				Assert.Equal(0, p.Del((int)p.SleByClassId(x + "|").Tables[0].Rows[0]["RBProductId"]));
				Assert.Equal("", Names(p.SleByClassId(x + "|")));
			}
			finally
			{
				// Products are cleared by shop id, so even a failed run leaves none behind.
				ClassLibTests.Sql("delete from RBProduct where RBShopId=@S", P("@S", shop));
				foreach (int id in new[] { a, b, x })
					c.DelById(id);
			}
		}

		[Fact]
		public void UserUpPassAndSleAllVip()
		{
			string s = ClassLibTests.Suffix();
			int plain = ClassLibTests.AddMember("普通" + s, "old1"), vip = ClassLibTests.AddMember("贵宾" + s, "old2");
			try
			{
				var u = new rbUser();
				Assert.Equal(0, u.UserUpPass(new ArrayList { plain, "new1" }));
				Assert.True(u.CheckUserLogin("普通" + s, "new1"));
				Assert.False(u.CheckUserLogin("普通" + s, "old1"));
				Assert.Equal(0, u.UserUpVip(new ArrayList { vip, 1 }));
				var list = u.SleAllVip().Tables[0];
				Assert.Single(list.Select("RBUserId=" + vip));
				Assert.Empty(list.Select("RBUserId=" + plain));
				Assert.Empty(list.Select("RBUserIsVip<>1"));
			}
			finally
			{
				new rbUser().Del(plain);
				new rbUser().Del(vip);
			}
		}
	}
}

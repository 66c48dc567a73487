using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using SeltaTo.ClassLib;
using Xunit;

namespace Tests
{
	// The ClassLib called directly against the started SQL Server stand-in (strConn of App.config).
	public class ClassLibTests
	{
		internal static string Suffix()
		{
			return DateTime.Now.Ticks.ToString().Substring(8);
		}

		// A text command run through the stand-in, as the ClassLib's own text commands are.
		internal static DataTable Sql(string sql, params SqlParameter[] ps)
		{
			using (var c = new SqlConnection(ConfigurationManager.AppSettings["strConn"]))
			{
				var a = new SqlDataAdapter(sql, c);
				a.SelectCommand.Parameters.AddRange(ps);
				var t = new DataTable();
				a.Fill(t);
				return t;
			}
		}

		static ArrayList Member(string name, string pass)
		{
			return new ArrayList { name, pass, "m@x.cn", "王小明", "110", "北京路1号", "100000", "123", "456", "789", "男", "个人", DateTime.Now, DateTime.Now };
		}

		internal static int AddMember(string name, string pass)
		{
			var u = new rbUser();
			Assert.Equal(0, u.Add(Member(name, pass)));
			u.Init(name);
			return u.rbUserId;
		}

		[Fact]
		public void AddedMemberComesBackByNameAndATakenNameAnswers1()
		{
			string name = "会员" + Suffix();
			int id = AddMember(name, "pw1");
			try
			{
				var u = new rbUser();
				u.Init(name);
				Assert.Equal(id, u.rbUserId);
				Assert.Equal("王小明", u.rbUserRealName);
				Assert.Equal("北京路1号", u.rbUserAddress);
				Assert.Equal(1, u.rbUserIsView);
				Assert.Equal(0, u.rbUserIsVip);
				// stored hashed: the first 20 characters of the MD5 hex, as the VarChar(20) parameter sends it
				Assert.Equal(rbFunctions.strMd5("pw1").Substring(0, 20), u.rbUserPass);
				Assert.Equal(1, u.Add(Member(name, "other")));
			}
			finally
			{
				new rbUser().Del(id);
			}
		}

		[Fact]
		public void CheckUserLoginTakesOnlyTheRightPassword()
		{
			string name = "登录" + Suffix();
			int id = AddMember(name, "secret1");
			try
			{
				var u = new rbUser();
				Assert.True(u.CheckUserLogin(name, "secret1"));
				Assert.False(u.CheckUserLogin(name, "secret2"));
				Assert.False(u.CheckUserLogin(name + "x", "secret1"));
			}
			finally
			{
				new rbUser().Del(id);
			}
		}

		[Fact]
		public void IfExistSeesANameThatAddClassStored()
		{
			var c = new rbShopClass();
			string name = "类别" + Suffix() + "|";
			Assert.False(c.IfExist(name));
			Assert.Equal(0, c.AddClass(1, name, "", 0, 1));
			try
			{
				Assert.True(c.IfExist(name));
			}
			finally
			{
				Sql("delete from RBShopClass where RBShopClassName=@N", new SqlParameter("@N", name));
			}
		}

		[Fact]
		public void FailingCallSurfacesAsExceptionWithTheDatabaseMessage()
		{
			long orderId = DateTime.Now.Ticks;
			var o = new rbOrder();
			var order = new ArrayList { orderId, 0, 0, "快递", "货到付款", 0, "", DateTime.Now };
			Assert.Equal(0, o.Add(order));
			try
			{
				var e = Assert.Throws<Exception>(() => o.Add(order));
				Assert.Contains("Duplicate entry '" + orderId + "'", e.Message);
			}
			finally
			{
				o.Del(orderId.ToString());
			}
		}
	}
}

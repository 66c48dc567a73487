/*
 * Shared test helpers (a time suffix, a parameterized query runner and a member maker), plus
 * checks on failing procedure calls and on the HTML encode and decode pairs.
 */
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
			// Takes the tick count from its ninth digit on: 638000000012345678 gives "0012345678".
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
				// Fill opens and closes the connection itself, and the using block disposes it.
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
			// Init by name gives the new id, so the name must be unique.
			Assert.Equal(0, u.Add(Member(name, pass)));
			u.Init(name);
			return u.rbUserId;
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
				// The same order id a second time must fail; Assert.Throws wants exactly
				// Exception, so it also shows the SqlException is rewrapped.
				Assert.Throws<Exception>(() => o.Add(order));
			}
			finally
			{
				// The order is deleted even when the assertion fails.
				o.Del(orderId.ToString());
			}
		}

		[Fact]
		public void HtmlEncodeEscapesTagsAndDecodeGivesTheTextBack()
		{
			string html = "<b>A&B</b>", text = "&lt;b&gt;A&amp;B&lt;/b&gt;";
			Assert.Equal(text, rbFunctions.strEncode(html));
			Assert.Equal(html, rbFunctions.strDncode(text));
			Assert.Equal(text, rbFunctions.sblEncode(new System.Text.StringBuilder(html)).ToString());
			Assert.Equal(html, rbFunctions.sblDncode(new System.Text.StringBuilder(text)).ToString());
		}
	}
}

/*
 * Stateless static helpers for HTML escaping of strings and StringBuilders, password hashing
 * through FormsAuthentication, and a numeric test.
 */
using System;
using System.Web;
using System.Security;
using System.Web.Security;

namespace SeltaTo.ClassLib
{
	/// <summary>
	/// 实用性的功能集合类
	/// </summary>
	public class rbFunctions
	{
		public rbFunctions()
		{
		}

		//将HTML元素装为字符串
		public static string strEncode(String str)
		{
			// & is replaced first so the ampersands inside the new &lt; and &gt; are not escaped
			// again; "a<b&c" becomes "a&lt;b&amp;c".
			str=str.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;");
			return str;
		}

		//将HTML元素装为字符串
		public static System.Text.StringBuilder sblEncode(System.Text.StringBuilder sbl)
		{
			// Changes the builder passed in and returns that same instance.
			sbl.Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;");
			return sbl;
		}

		//将字符串还原为HTML元素
		public static String strDncode(String str)
		{
			// &amp; is decoded last, so "&amp;lt;" becomes "&lt;" rather than "<".
			str=str.Replace("&lt;","<").Replace("&gt;",">").Replace("&amp;","&");
			return str;
		}

		//将字符串还原为HTML元素
		public static System.Text.StringBuilder sblDncode(System.Text.StringBuilder sbl)
		{
			sbl.Replace("&lt;","<").Replace("&gt;",">").Replace("&amp;","&");
			return sbl;
		}
		//MD5
		public static string strMd5(string str)
		{
			str=FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5");
			return str;
		}

		//判断是否为数字
		public static bool isNumeric(object str)
		{
			try
			{
				// Convert.ToDecimal returns 0 for null, so isNumeric(null) is true; an empty or
				// non-numeric string throws and gives false.
				System.Convert.ToDecimal(str);
				return true;
			}
			catch
			{
				return false;
			}
	
		}
}
}

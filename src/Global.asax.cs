/*
 * Starts each session with an empty user id and name, and "0" strings for the view and VIP flags.
 */
using System;
using System.Web;

namespace SeltaTo
{
	/// <summary>
	/// Global 的摘要说明。
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		//每个会话开始时为未登录状态
		protected void Session_Start(Object sender, EventArgs e)
		{
			Session["UserId"]="";
			Session["UserName"]="";
			Session["UserIsView"]="0";
			Session["UserIsVip"]="0";
		}
	}
}

/*
 * Confirmation page shown after an order is placed. It applies the session gate used on the other
 * order pages and, on the first load, fills the shop name and home link from Include/Config.xml.
 */
using System;
using SeltaTo.ClassLib;

namespace SeltaTo
{
	/// <summary>
	/// OrderContent1 的摘要说明。
	/// </summary>
	public class OrderContent1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
	
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// An empty UserId or a UserIsView of "0" redirects to User.aspx, which ends the
			// response.
			if( Session["UserId"].ToString()=="" ||
				Session["UserIsView"].ToString()=="0")
			{
				Response.Redirect("User.aspx");
			}
			
			
			
			// The header is set only on the first load.
			if(!Page.IsPostBack)
			{
				DataBase();
				Page.DataBind();
			}
		}






		protected void DataBase()
		{
			string localPath = Server.MapPath(@"Include/Config.xml");
			myShopConfig = new rbShopConfig(localPath);
			
	
			myhome.Text=myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();
		}







		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

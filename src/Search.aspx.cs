/*
 * Sets the myhome link's text and URL from the shop name and address in Include/Config.xml on
 * every request, then binds the page. The image button sends the user to XX-Rb.aspx.
 */
namespace SeltaTo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Search 的摘要说明。
	/// </summary>
	public class Search : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.HyperLink myhome;
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.DataBase();
		}
		 //数据库查询
		protected void DataBase()
		{
			string myPath=Server.MapPath("Include/Config.xml");
			myShopConfig=new SeltaTo.ClassLib.rbShopConfig(myPath);
			myhome.Text  = myShopConfig.rbShopName.ToString(); 
			myhome.NavigateUrl = myShopConfig.rbShopUrl.ToString();
			// Unlike the other pages, DataBind is called inside DataBase, right after the link is
			// filled.
			this.DataBind();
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
			// The redirect happens after Page_Load has already refilled the link on this postback.
			Response.Redirect("XX-Rb.aspx");
		}
	}
}

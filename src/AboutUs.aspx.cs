/*
 * Renders the shop's about page. Only on the first request, it reads the shop name and address
 * from Include/Config.xml into the home link. It then has mySystemInfo.GetAbout read
 * Include/Info.xml and places rbAbout in one new row of the myInfo table. Postbacks skip all of
 * this.
 */
namespace SeltaTo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class AboutUs : System.Web.UI.Page
	{
		protected ClassLib.rbShopConfig myShopConfig;
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected ClassLib.Info mySystemInfo= new ClassLib.Info();
		protected System.Web.UI.WebControls.Table myInfo;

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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
			{
				
				string pMypath=Server.MapPath("Include/Config.xml");
				myShopConfig=new ClassLib.rbShopConfig(pMypath);
				myhome.Text=myShopConfig.rbShopName.ToString();
				myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();
				string pMypath1=Server.MapPath("Include/Info.xml");
				mySystemInfo.GetAbout(pMypath1);



				//动态增加行与列
				TableRow row=new TableRow();
				TableCell cell=new TableCell();
				// TableCell.Text is written out without HTML encoding, so any markup stored in
				// rbAbout renders as HTML.
				cell.Text=mySystemInfo.rbAbout;
				row.Cells.Add(cell);
				myInfo.Rows.Add(row);



				this.Page.DataBind();
			}
		}
	}
}

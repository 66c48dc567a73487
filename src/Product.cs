/*
 * Product detail page, reached with a ProductId query string and with no session check. On the
 * first load DataBase fills the shop header, the large picture and its link, the stock and
 * view-count line, and the three price tiers. It also sets links to Favorite.aspx and
 * Shopping.aspx, and builds a breadcrumb trail from the product's shop class. Button1 posts a
 * remark from three text boxes through myRemark.Add and then rebuilds the page.
 */
using System;
using SeltaTo.ClassLib;
using System.Collections;
namespace SeltaTo
{
	/// <summary>
	/// Product 的摘要说明。
	/// </summary>
	public class Product : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected SeltaTo.ClassLib.rbProduct myProduct=new rbProduct();
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig; 
		protected SeltaTo.ClassLib.rbShopClass myShopClass=new rbShopClass(); 
		protected SeltaTo.ClassLib.rbRemark myRemark=new rbRemark(); 
		protected System.Web.UI.WebControls.Label myList;
		protected System.Web.UI.WebControls.HyperLink myBigPic1;
		protected System.Web.UI.WebControls.HyperLink myPay;
		protected System.Web.UI.WebControls.HyperLink myFavorite;
		protected System.Web.UI.WebControls.Image myBigPic;
		protected System.Web.UI.WebControls.Label myShopName;
		protected System.Web.UI.WebControls.Label myNum;
		protected System.Web.UI.WebControls.Label myShop1;
		protected System.Web.UI.WebControls.Label myShop2;
		protected System.Web.UI.WebControls.Label myShop3;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox RemarkName;
		protected System.Web.UI.WebControls.TextBox RemarkTitle;
		protected System.Web.UI.WebControls.TextBox RemarkInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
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

	
			// ProductId must be present and parse as an int.
			myProduct.Init(Convert.ToInt32(Request.QueryString["ProductId"].ToString()));

			myBigPic.ImageUrl= myProduct.rbProductBigPic ;

			// These two labels hold fixed HTML with links to the shop's home, guestbook, help and
			// about pages.
			myShop1.Text="<a href='Index.aspx' target='_blank'>"+myShopConfig.rbShopName.ToString()+"</a>    <a href='Book.aspx' target='_blank'>给销售商留言</a>    <a href='AboutUs.aspx' target='_blank'>商家详细资料</a>";
			myShop2.Text="<img src='images/level/level5.gif'>    <a href='Help.aspx?Help=pay' target='_blank'>商家付款方式</a>    <a href='AboutUs.aspx' target='_blank'>商家简介</a>";

			myNum.Text=myProduct.rbProductStock+" "+myProduct.rbProductUnit+"  浏览次数"+myProduct.rbProductViewNum+"次    热卖中";
			// Shows the struck-through market price, the member price and the VIP price in
			// sequence.
			myShop3.Text="市场价：<S>￥"+myProduct.rbProductPrice+"</S>元<BR>"+
				"   会员价：<FONT color='red'>￥"+myProduct.rbProductUserPrice+"</FONT>元"+
				"   VIP价：<FONT color='red'>￥"+myProduct.rbProductVipPrice+"</FONT>元";
				
			myBigPic1.NavigateUrl=myProduct.rbProductBigPic;
			myFavorite.NavigateUrl="Favorite.aspx?ProductId="+myProduct.rbProductId+"";

			myPay.NavigateUrl="Shopping.aspx?ProductId="+myProduct.rbProductId+"";

			myShopClass.Init(myProduct.rbProductClassId);
			string[] myNames,myIds;
			// Names and ids are parallel pipe-separated lists, matched by position.
			myNames=myShopClass.rbShopClassName.Split('|');
			myIds=myShopClass.rbShopClassOrder.Split('|');



			myList.Text="";
			// The loop stops one short of the split length, so the element after a trailing pipe
			// is skipped. For example, "A|B|" yields links for A and B. A list without the
			// trailing pipe loses its last entry, and myIds must have at least as many entries as
			// the loop reads.
			for(int i=0;i<myNames.Length-1;i++)
			{

				myList.Text=myList.Text+" >> <a class=mylinkwhite"+
					" href='ProductClassList.aspx?ClassId="+myIds[i]+"'>"+myNames[i]+"</a>";

			}
			// The trail always ends with the product name as plain text.
			myList.Text=myList.Text+" >> "+myProduct.rbProductName.ToString();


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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion





		private void Button1_Click(object sender, System.EventArgs e)
		{
			ArrayList myArrayList= new ArrayList();

			// The entries are positional: product id, name, title, text and time.
			myArrayList.Add(Convert.ToInt32(Request.QueryString["ProductId"].ToString()));
			myArrayList.Add(RemarkName.Text);
			myArrayList.Add(RemarkTitle.Text);
			myArrayList.Add(RemarkInfo.Text);
			myArrayList.Add(DateTime.Now);

		
			// A return of 0 is treated as success.
			if(myRemark.Add(myArrayList)==0)
			{
				Response.Write("<script>alert('操作成功！')</script>");
				DataBase();
			}
			else
				Response.Write("<script>alert('操作失败！')</script>");

			// Page_Load skips DataBase on postbacks, so the labels are rebuilt here and bound
			// again after the attempt.
			DataBase();
			Page.DataBind();
		}
	}
}

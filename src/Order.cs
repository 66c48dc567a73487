/*
 * Shows the signed-in user's cart summary. Visitors whose session UserId is empty, or whose
 * UserIsView is "0", are sent to User.aspx. On every request DataBase fills the shop header and
 * loads the user. Only on the first load does DataBase1 bind the user's temporary store rows to
 * myData and total them into three labels. Button1 leads to Shopping.aspx with ProductId 0, and
 * Button2 moves on to OrderContent.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SeltaTo.ClassLib;

namespace SeltaTo
{
	/// <summary>
	/// Order 的摘要说明。
	/// </summary>
	public class Order : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
	
		#region 控件申明
		protected System.Web.UI.WebControls.DataGrid myData;
		protected System.Web.UI.WebControls.Label Num1;
		protected System.Web.UI.WebControls.Label Num2;
		protected System.Web.UI.WebControls.Label Num3;
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
		protected SeltaTo.ClassLib.rbUser myUser;
		protected SeltaTo.ClassLib.rbTempStore myTempStore=new rbTempStore();
		#endregion

		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect ends the response by default, so nothing below runs for a visitor
			// who fails this check.
			if( Session["UserId"].ToString()=="" ||
				Session["UserIsView"].ToString()=="0")
			{
				Response.Redirect("User.aspx");
			}
			
			

			// DataBase runs on postbacks too, while the grid and totals are rebuilt only on the
			// first load.
			DataBase();
			if(!Page.IsPostBack)
			{
				DataBase1();
				Page.DataBind();
			}
		}
		
	
		protected void DataBase()
		{
			string localPath = Server.MapPath(@"Include/Config.xml");
			myShopConfig = new rbShopConfig(localPath);

			
	
			myhome.Text=myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();


			myUser=new rbUser();
			// The session UserId must parse as an int.
			myUser.Init(Convert.ToInt32(Session["UserId"].ToString()));



		}
		protected void DataBase1()
		{

			DataSet myds=new DataSet();

			myds=myTempStore.SleAll(Convert.ToInt32(Session["UserId"].ToString()));
			myData.DataSource=myds.Tables[0].DefaultView;
			myData.DataBind();

			// T1 sums item quantities and T2 sums TotalMoney. With rows of quantity 2 and 3 and
			// money 30 and 45, the labels show 2 lines, 5 items and 75. int.Parse throws on
			// non-integer text such as "12.5".
			int T1=0,T2=0;
			for(int i=0;i<myds.Tables[0].Rows.Count;i++)
			{
				T1+=int.Parse(myds.Tables[0].Rows[i]["RBProductNum"].ToString());
				T2+=int.Parse(myds.Tables[0].Rows[i]["TotalMoney"].ToString());
			}

			Num1.Text=myds.Tables[0].Rows.Count.ToString();
			Num2.Text=T1.ToString();
			Num3.Text=T2.ToString();
		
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Shopping.aspx?ProductId=0");
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("OrderContent.aspx");	
		}
	}
}

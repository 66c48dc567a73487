/*
 * Runs a two-step checkout for the signed-in user, behind the same session gate as the cart page.
 * The Content1 panel collects delivery, payment and a note. Button2 switches to Content2, where
 * DataBase1 binds the cart, totals TotalMoney into Num3, and copies the three choices into the
 * myD, myP and myI controls. Button3 goes back to Content1, and Button1 returns to Order.aspx.
 * Button4 builds a numeric order id from the current time and UserId, submits the order through
 * myOrder.Add, and redirects to OrderContent1.aspx with that id.
 */
using System;
using SeltaTo.ClassLib;
using System.Data;
using System.Collections;
namespace SeltaTo
{
	/// <summary>
	/// OrderContent 的摘要说明。
	/// </summary>
	public class OrderContent : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DropDownList myPayment;
		protected System.Web.UI.WebControls.TextBox myInfo;
		protected System.Web.UI.WebControls.Button Button2;
	
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Panel Content1;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE3;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE4;
		protected System.Web.UI.WebControls.Panel Content2;
		protected System.Web.UI.WebControls.DataGrid myData;
		protected System.Web.UI.WebControls.Label Num3;
		protected System.Web.UI.HtmlControls.HtmlTable Table5;
		protected System.Web.UI.WebControls.DropDownList myDeliver;
		protected System.Web.UI.WebControls.Literal myD;
		protected System.Web.UI.WebControls.Literal myP;
		protected System.Web.UI.WebControls.TextBox myI;

		protected rbTempStore myTempStore=new rbTempStore();
		protected rbOrder myOrder=new rbOrder();

		protected rbUser myUser;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( Session["UserId"].ToString()=="" ||
				Session["UserIsView"].ToString()=="0")
			{
				Response.Redirect("User.aspx");
			}

			
			
			// The header and user are reloaded on every request, but the panel choice is set only
			// on the first load. Button2 and Button3 switch panels on later postbacks.
			DataBase();
			if(!Page.IsPostBack)
			{
				Content2.Visible=false;
				Content1.Visible=true;
			}
			// Unlike the other pages, DataBind runs on every request, postbacks included.
			Page.DataBind();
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
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		protected void DataBase()
		{
			string localPath = Server.MapPath(@"Include/Config.xml");
			myShopConfig = new rbShopConfig(localPath);
			
	
			myhome.Text=myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();


			myUser=new rbUser();
			myUser.Init(Convert.ToInt32(Session["UserId"].ToString()));



		}

		protected void DataBase1()
		{

			DataSet myds=new DataSet();
			

			myds=myTempStore.SleAll(Convert.ToInt32(Session["UserId"].ToString()));
			myData.DataSource=myds.Tables[0].DefaultView;
			myData.DataBind();


			// The total is summed as integers, so every TotalMoney value must parse with
			// int.Parse.
			int T2=0;
			for(int i=0;i<myds.Tables[0].Rows.Count;i++)
				T2+=int.Parse(myds.Tables[0].Rows[i]["TotalMoney"].ToString());

			Num3.Text=T2.ToString();


			// Button4 reads these copies and Num3 rather than the dropdowns, so it depends on
			// DataBase1 having filled them during the Button2 postback.
			myD.Text=myDeliver.SelectedValue.ToString();
			myP.Text=myPayment.SelectedValue.ToString();
			myI.Text=myInfo.Text.ToString();

		
		}

		private void myDeliver_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Order.aspx");
		}

		/// <summary>
		/// This is the only caller of DataBase1, so the confirmation panel is filled only when the
		/// user moves to it.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			Content1.Visible=false;
			Content2.Visible=true;
			DataBase1();
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			Content2.Visible=false;
			Content1.Visible=true;
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			string OrderId="";
			// The id is the 12-digit yyMMddHHmmss timestamp followed by UserId, so UserId 17 gives
			// a 14-digit id. The Replace calls remove dashes, spaces, colons and AM or PM markers
			// if any appear.
			OrderId+=DateTime.Now.ToString("yyMMddHHmmss")+Session["UserId"].ToString();
			OrderId=OrderId.Replace("-","");
			OrderId=OrderId.Replace(" ","");
			OrderId=OrderId.Replace(":","");
			OrderId=OrderId.Replace("PM","");
			OrderId=OrderId.Replace("AM","");
			OrderId=OrderId.Replace("上午","");
			OrderId=OrderId.Replace("下午","");

			// The entries are positional: order id, user id, 0, delivery, payment, total, note and
			// time. Keep this order in step with what rbOrder.Add expects.
			ArrayList myArrayList=new ArrayList();
			// The combined digits must stay within Int64 range, or Convert.ToInt64 throws
			// OverflowException.
			myArrayList.Add(Convert.ToInt64(OrderId.ToString()));
			myArrayList.Add(Convert.ToInt32(Session["UserId"].ToString()));
			myArrayList.Add(0);
			myArrayList.Add(myD.Text);
			myArrayList.Add(myP.Text);
			myArrayList.Add(Convert.ToInt32(Num3.Text.ToString()));
			myArrayList.Add(myI.Text.Trim());
			myArrayList.Add(DateTime.Now);

			// A return of 0 is treated as success, and any other value shows the failure alert.
			if(myOrder.Add(myArrayList)==0)
			{
				Response.Write("<script>alert('请您在一周内依照您选择的支付方式进行汇款，汇款时请注明您的订单号！')</script>");

				Response.Redirect("OrderContent1.aspx?OrderId="+OrderId+"");


			}
			else
				Response.Write("<script>alert('操作失败！')</script>");

		}
	}
}

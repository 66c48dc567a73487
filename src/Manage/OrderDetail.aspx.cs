/*
 * Shows one order, chosen by the OrderId query value, as a grid of its detail lines plus five
 * status check boxes, and lets an administrator delete the order or move it forward one step.
 * DataBase loads the order and its user, binds the grid and sets the boxes from the stored status.
 * It runs on the first request and again after every status change, so the page shows the new
 * state. The boxes follow a ladder: every step up to the current status is checked and locked, and
 * only the next step is left open.
 */
namespace SeltaTo.Manage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;
	/// <summary>
	///		OrderDetail 的摘要说明。
	/// </summary>
	public class OrderDetail : System.Web.UI.Page
	{
		#region 实例

		/// <summary>
		/// Filled by Init with the order's user id; nothing else on this page reads it.
		/// </summary>
		protected SeltaTo.ClassLib.rbUser myUser = new rbUser();
		protected SeltaTo.ClassLib.rbOrder myOrder = new rbOrder();

		#endregion
		
		protected System.Web.UI.WebControls.DataGrid myData;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox Status0;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox Status1;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox Status2;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox Status3;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox Status4;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Page.IsPostBack==false)
			{
				DataBase();
				Page.DataBind();
			}
		}

		protected void DataBase()
		{
			System.Data.DataSet Ds=new System.Data.DataSet();
			
			// Init must run before rbOrderStatus and rbUserId are read below. A missing OrderId
			// throws on Trim.
			myOrder.Init(Request.QueryString["OrderId"].Trim().ToString()); //初始化myOrder
			myUser.Init(myOrder.rbUserId);//初始化myUser

			//****************Detail
			Ds=myOrder.Detail(Request.QueryString["OrderId"].Trim().ToString());
			myData.DataSource=Ds.Tables[0].DefaultView;
			myData.DataBind();

			// Example: status "1" checks and locks boxes 0 and 1, leaves box 2 enabled and
			// unchecked, and locks boxes 3 and 4, so the only change offered is step 2. Statuses
			// "0", "3" and "4" leave no box open. Any other value leaves the boxes as the markup
			// declares them.
			switch(myOrder.rbOrderStatus.ToString())
			{
				case "0":
					Status0.Disabled=true; Status0.Checked=true;
					Status1.Disabled=true; Status1.Checked=false;
					Status2.Disabled=true; Status2.Checked=false;
					Status3.Disabled=true; Status3.Checked=false;
					Status4.Disabled=true; Status4.Checked=false;
					break;
				case "1":
					Status0.Disabled=true; Status0.Checked=true;
					Status1.Disabled=true; Status1.Checked=true;
					Status2.Disabled=false; Status2.Checked=false;
					Status3.Disabled=true; Status3.Checked=false;
					Status4.Disabled=true; Status4.Checked=false;
					break;
				case "2":
					Status0.Disabled=true; Status0.Checked=true;
					Status1.Disabled=true; Status1.Checked=true;
					Status2.Disabled=true; Status2.Checked=true;
					Status3.Disabled=false; Status3.Checked=false;
					Status4.Disabled=true; Status4.Checked=false;
					break;
				case "3":
					Status0.Disabled=true; Status0.Checked=true;
					Status1.Disabled=true; Status1.Checked=true;
					Status2.Disabled=true; Status2.Checked=true;
					Status3.Disabled=true; Status3.Checked=true;
					Status4.Disabled=true; Status4.Checked=false;
					break;
				case "4":
					Status0.Disabled=true; Status0.Checked=true;
					Status1.Disabled=true; Status1.Checked=true;
					Status2.Disabled=true; Status2.Checked=true;
					Status3.Disabled=true; Status3.Checked=true;
					Status4.Disabled=true; Status4.Checked=true;
					break;
				default:
					break;
			}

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
			this.Submit2.ServerClick += new System.EventHandler(this.Submit2_ServerClick);
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			// A return of 0 is taken as success; the page then tells the user and closes its own
			// window.
			if(myOrder.Del(Request.QueryString["OrderId"].Trim().ToString()) == 0)
			{
				Response.Write("<script>alert('操作成功！')</script>");
				Response.Write("<script>window.close()</script>");
			}
			else
			{
				Response.Write("<script>alert('操作失败！')</script>");
			}
		}

		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			// Only a box that DataBase left enabled counts, so a request can raise the status to 2
			// or 3 only from the step just before it. The list holds the order id as a long, then
			// the new status.
			if(!Status2.Disabled && Status2.Checked==true)
			{
				System.Collections.ArrayList myA=new System.Collections.ArrayList();
				myA.Add(System.Convert.ToInt64(Request.QueryString["OrderId"].ToString()));
				myA.Add(2);
				if(myOrder.OrderUpStatus(myA)==0){Response.Write("<script>alert('操作成功！')</script>");}
				else{Response.Write("<script>alert('操作失败！')</script>");}
			}
			else if (!Status3.Disabled && Status3.Checked==true)
			{
				System.Collections.ArrayList myA=new System.Collections.ArrayList();
				myA.Add(System.Convert.ToInt64(Request.QueryString["OrderId"].ToString()));
				myA.Add(3);
				if(myOrder.OrderUpStatus(myA)==0){Response.Write("<script>alert('操作成功！')</script>");}
				else{Response.Write("<script>alert('操作失败！')</script>");}
			}

			// Rebinding after the update refreshes the grid and relocks the boxes for the new
			// status.
			DataBase();
			Page.DataBind();
		}

	}
}

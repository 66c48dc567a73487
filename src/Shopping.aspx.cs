/*
 * Shows the signed-in user's cart. Each request checks the session, loads the shop settings and
 * the user, and on a first load with a nonzero ProductId adds one unit of that product before
 * binding the cart. The grid, the line count, the quantity sum and the money sum all come from one
 * rbTempStore query keyed by the session's UserId. The delete and clear buttons change that store
 * and rebind, while the other two buttons only redirect.
 */
namespace SeltaTo
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;
	/// <summary>
	/// Summary description for Shopping.
	/// </summary>
	public class Shopping : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.DataGrid myData;
		protected rbShopConfig myShopConfig;
		protected rbTempStore myTempStore = new rbTempStore();
		protected rbProduct myProduct;
		protected rbUser myUser;
		/// <summary>
		/// Parsed from the query string on every load. Convert.ToInt32 gives 0 when ProductId is
		/// absent, which means show the cart without adding anything.
		/// </summary>
		private int myProductId=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Anyone without a UserId, or whose UserIsView is "0", goes back to the login page;
			// these are the values the logout page writes.
			if(Session["UserId"].ToString() == "" || Session["UserIsView"].ToString() == "0")
				Response.Redirect("User.aspx");
            		myProductId = System.Convert.ToInt32(Request.QueryString["ProductId"]);
			// Runs before the postback check so that myUser is loaded by the time Add reads its
			// VIP flag.
			DataBase();
			if(!this.IsPostBack)
			{
				if(myProductId == 0)
				{
					DataBase1();
					DataBind();
				}
				else
				{
					// Adding comes before DataBase1 so the new entry already shows in the grid and
					// totals. Loading the same URL again calls Add again.
					Add();//加入购物车
					DataBase1();
					DataBind();
				}
			}
		}
		protected void DataBase()
		{
			string myStrCon = Server.MapPath("Include/Config.xml");
			myShopConfig = new rbShopConfig(myStrCon);
			myhome.Text = myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl = myShopConfig.rbShopUrl.ToString();
			myUser = new rbUser();
			myUser.Init(System.Convert.ToInt32(Session["UserId"].ToString()));
                }
		protected void DataBase1()
		{
			DataSet myDs = new DataSet();
			// Num1 counts rows, Num2 sums RBProductNum and Num3 sums TotalMoney. For example, rows
			// with quantities 1 and 3 and totals 50 and 90 give 2, 4 and 140.
			myDs = myTempStore.SleAll(System.Convert.ToInt32(Session["UserId"].ToString()));//已选产品数量
			myData.DataSource = myDs.Tables[0].DefaultView;
			myData.DataBind();
			int i=0;
			int j=0;
			// int.Parse requires both columns to hold whole numbers, otherwise it throws.
			for(int n=0;n<myDs.Tables[0].Rows.Count;n++)
			{
				i = i + int.Parse(myDs.Tables[0].Rows[n]["RBProductNum"].ToString());
				j = j + int.Parse(myDs.Tables[0].Rows[n]["TotalMoney"].ToString());
			}
			Num1.Text = myDs.Tables[0].Rows.Count.ToString();
			Num2.Text = i.ToString();
			Num3.Text = j.ToString();
		}
		protected void Add()
		{
			myProduct = new rbProduct();
			myProduct.Init(myProductId);
			ArrayList myList = new ArrayList();
			myList.Add(System.Convert.ToInt32(Session["UserId"].ToString()));
			myList.Add(myProductId);
			// Positional list for rbTempStore.Add: user id, product id, quantity 1, unit price,
			// timestamp. The VIP price is used only when rbUserIsVip is exactly 1.
			myList.Add(1);
			if(myUser.rbUserIsVip == 1)
			{
				myList.Add(myProduct.rbProductVipPrice);
			}
			else
			{
				myList.Add(myProduct.rbProductUserPrice);
			}
			myList.Add(System.DateTime.Now);
			// A nonzero return is shown as a failure alert; success writes nothing extra.
			int i = myTempStore.Add(myList);
			if(i != 0)
				Response.Write("<script>alert('操作失败！')</script>");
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
			this.myData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.myData_DeleteCommand);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
#endregion

		private void myData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Takes the key of the clicked row from the grid's DataKeys by its item index. On a 0
			// result it rebinds so the totals drop as well.
			int i = myTempStore.Del(System.Convert.ToInt32(myData.DataKeys[e.Item.ItemIndex]));
			if(i == 0)
			{
				DataBase1();
				Response.Write("<script>alert('操作成功！')</script>");
			}
			else
				Response.Write("<script>alert('操作失败！')</script>");
		}
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.Label Num1;
		protected System.Web.UI.WebControls.Label Num2;
		protected System.Web.UI.WebControls.Label Num3;

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("Index.aspx");
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removes every cart entry of the session user and, on a 0 result, rebinds the now
			// empty grid and zero totals.
			int i = myTempStore.DelAll(System.Convert.ToInt32(Session["UserId"].ToString()));
			if(i == 0)
			{
				DataBase1();
				Response.Write("<script>alert('操作成功！')</script>");
			}
			else
				Response.Write("<script>alert('操作失败！')</script>");
		}

		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves for the order page without changing the cart.
			Response.Redirect("Order.aspx");
		}

	}
}

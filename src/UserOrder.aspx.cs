/*
 * Lists the signed-in user's orders in a server Table. On first load it queries rbOrder by the
 * session UserId and builds one row per order: a link to OrderDetail.aspx, the total, a status
 * text and the order date. The rows are built only in that first-load path.
 */
namespace SeltaTo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;
	/// <summary>
	/// Summary description for UserOrder.
	/// </summary>
	public class UserOrder : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected rbShopConfig myShopConfig;
		protected rbOrder myOrder = new rbOrder();
		protected System.Web.UI.WebControls.Table Table3;
		/// <summary>
		/// Scratch fields, reassigned for every row and cell.
		/// </summary>
		TableRow myrow; 
		TableCell mycell;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserId"].ToString() == "" || Session["UserIsView"].ToString() == "0")
				Response.Redirect("User.aspx");
			if(!this.IsPostBack)
			{
				DataBase();
				DataBind();
			}
		}

		protected void DataBase()
		{
			string myStrCon = Server.MapPath("Include/Config.xml");
			myShopConfig = new rbShopConfig(myStrCon);
			myhome.Text = myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl = myShopConfig.rbShopUrl.ToString();
			DataSet myDs = new DataSet();
			myDs = myOrder.SleByUId(System.Convert.ToInt32(Session["UserId"].ToString()));
			for(int i=0;i<myDs.Tables[0].Rows.Count;i++)
			{
				myrow = new TableRow();
				mycell = new TableCell();
				// The order id is used both in the link's query string and as the link text.
				mycell.Controls.Add(new LiteralControl("<A target='_blank' href='OrderDetail.aspx?OrderId=" + myDs.Tables[0].Rows[i]["RBOrderId"].ToString() + "' >" + myDs.Tables[0].Rows[i]["RBOrderId"].ToString() + "</a> "));
				myrow.Cells.Add(mycell);
				mycell = new TableCell();
				mycell.Controls.Add(new LiteralControl("<font color='#ff9966'>" + myDs.Tables[0].Rows[i]["RBProductAllMoney"].ToString() + "</FONT>"));
				myrow.Cells.Add(mycell);
				mycell = new TableCell();
				// Status codes 0 to 4 each map to a fixed text. Any other value leaves the cell
				// empty, but the cell is still added so the columns stay aligned.
				switch(myDs.Tables[0].Rows[i]["RBOrderStatus"].ToString())
				{
					case "0":
						mycell.Controls.Add(new LiteralControl("<font color='#cccccc'>未作任何处理</FONT>"));
						break;
					case "1":
						mycell.Controls.Add(new LiteralControl("<font color='#cccccc'>用户已经划出款</FONT>"));
						break;
					case "2":
						mycell.Controls.Add(new LiteralControl("<font color='#cccccc'>服务商已经收到款</FONT>"));
						break;
					case "3":
						mycell.Controls.Add(new LiteralControl("<font color='#cccccc'>服务商已经发货</FONT>"));
						break;
					case "4":
						mycell.Controls.Add(new LiteralControl("<font color='#cccccc'>用户已经收到货</FONT>"));
						break;
				}
                		myrow.Cells.Add(mycell);
				mycell = new TableCell();
				// The "d" pattern gives the current culture's short date.
				mycell.Controls.Add(new LiteralControl("<font color='#cccccc'>(" + System.Convert.ToDateTime(myDs.Tables[0].Rows[i]["RBOrderTime"]).ToString("d") + ")</FONT>"));
				myrow.Cells.Add(mycell);
				Table3.Rows.Add(myrow);
			}
			// Empties the data set's tables once the rows are built.
			myDs.Clear();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

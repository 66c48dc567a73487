/*
 * Registration intro page. Every load, postbacks included, sets the home link and name label from
 * Include/Config.xml. It reads a text from Include/Info.xml through Info.GetUserInfo and places it
 * in a one-cell row of myInfo. Button1 moves on to UserReg1.aspx and Button2 back to Index.aspx.
 */
namespace SeltaTo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;

	/// <summary>
	/// Summary description for UserReg.
	/// </summary>
	public class UserReg : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.Label myName;
		protected System.Web.UI.WebControls.Table myInfo;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected rbShopConfig myShopConfig;
		protected Info mySystemInfo = new Info();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// There is no IsPostBack test, so all of this repeats before either button handler
			// runs.
			string myStrCon = Server.MapPath("Include/Config.xml");
			myShopConfig = new rbShopConfig(myStrCon);
			myhome.Text = myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl = myShopConfig.rbShopUrl.ToString();
			myName.Text = myShopConfig.rbShopName.ToString();
			string myStrConInfo = Server.MapPath("Include/Info.xml");
			mySystemInfo.GetUserInfo(myStrConInfo);
			// Built on every request, so the table always holds exactly this one row.
			TableRow myRow = new TableRow();
			TableCell myCell = new TableCell();
			// TableCell.Text is written into the HTML without encoding, so markup in rbUserInfo
			// renders as markup.
			myCell.Text = mySystemInfo.rbUserInfo;
			myRow.Cells.Add(myCell);
			myInfo.Rows.Add(myRow);
			DataBind();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UserReg1.aspx");
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Index.aspx");
		}
	}
}

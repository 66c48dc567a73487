/*
 * Shows the signed-in user's summary. After the same session guard as the other member pages, the
 * first load sets the home link and fills myF and myM with the counts that rbUser's SleFCount and
 * SleMCount return for the session UserId.
 */
namespace SeltaTo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;

	/// <summary>
	/// Summary description for UserInfo.
	/// </summary>
	public class UserInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected rbShopConfig myShopConfig;
		protected System.Web.UI.WebControls.Label myM;
		protected System.Web.UI.WebControls.Label myF;
		protected rbUser myUser = new rbUser();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This only ensures UserId is not empty; the Convert.ToInt32 calls below throw if it
			// is not numeric.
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

			// Init loads the record into myUser. The two count queries are given the id again
			// rather than reading it from myUser.
			myUser.Init(System.Convert.ToInt32(Session["UserId"].ToString()));
			myF.Text = myUser.SleFCount(System.Convert.ToInt32(Session["UserId"].ToString())).ToString();
			myM.Text = myUser.SleMCount(System.Convert.ToInt32(Session["UserId"].ToString())).ToString();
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

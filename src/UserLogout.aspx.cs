/*
 * Signs the user out by resetting the session keys the other pages test, then redirects to
 * Index.aspx. A visitor who is already signed out only gets an alert.
 */
namespace SeltaTo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for UserLogout.
	/// </summary>
	public class UserLogout : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["UserId"].ToString() == "")
				Response.Write("<script>alert('你还没有登录！')</script>");
			else
			{
				// Cuts the session timeout to one minute. It blanks UserId and sets UserIsView and
				// UserIsVip to "0", so the member-page guards redirect to User.aspx.
				Session.Timeout = 1;
				Session["UserId"] = "";
				Session["UserName"] = "";
				Session["UserIsView"] = "0";
				Session["UserIsVip"] = "0";
				Response.Redirect("Index.aspx");
			}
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

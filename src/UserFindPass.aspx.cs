/*
 * Needs no sign-in. On a first load it builds the shop settings from Include/Config.xml, and
 * Button1 sends the visitor to XX-Rb.aspx.
 */
namespace SeltaTo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;

	/// <summary>
	/// Summary description for UserFindPass.
	/// </summary>
	public class UserFindPass : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button1;
		protected rbShopConfig myShopConfig;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// There is no session check here, so signed-out visitors can reach this page.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Only navigates; no form values are passed along with the redirect.
			Response.Redirect("XX-Rb.aspx");
		}
	}
}

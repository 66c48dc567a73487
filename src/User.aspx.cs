/*
 * Handles sign-in. The page shows the login panel when the session has no UserId and the signed-in
 * panel otherwise, and the image button checks the typed name and password. On success it stores
 * the id, name and view flag in the session. It then records 20 points, one more login and the
 * current time through rbUser, and redirects back here so Page_Load shows the signed-in panel.
 */
namespace SeltaTo
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;

	/// <summary>
	/// Summary description for User.
	/// </summary>
	public class User : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.Panel myPanel1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.Label myLable;
		protected System.Web.UI.WebControls.Panel myPanel2;
		protected System.Web.UI.HtmlControls.HtmlInputText myUserPass;
		protected System.Web.UI.HtmlControls.HtmlInputText myUserName;
		protected rbShopConfig myShopConfig;
		protected rbUser myUser = new rbUser();
		protected System.Web.UI.WebControls.Literal Errer;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Evaluated on every request, postbacks included, so the panels follow the current
			// session state.
			if(Session["UserId"].ToString() == "")
			{
				myLable.Text = "你尚未登录，请填写登录信息";
				myPanel1.Visible = true;
				myPanel2.Visible = false;
			}
			else
			{
				myLable.Text = "登录成功！";
				myPanel1.Visible = false;
				myPanel2.Visible = true;
			}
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
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
		}
		#endregion

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUser = new rbUser();
			bool b = myUser.CheckUserLogin(myUserName.Value.Trim(), myUserPass.Value.Trim()); 
			if(b == true)
			{
				myUser.Init(myUserName.Value.Trim());
				// The session is filled before the view flag is tested, so an account with
				// rbUserIsView 0 still gets a UserId. The member pages reject such sessions
				// because they also check UserIsView.
				Session["UserId"] = myUser.rbUserId;
				Session["UserName"] = myUser.rbUserName;
				Session["UserIsView"] = myUser.rbUserIsView;
				ArrayList mylist = new ArrayList();
				mylist.Add(System.Convert.ToInt32(Session["UserId"].ToString()));
				// Each of the three updates takes a two-item list: the user id, then the amount or
				// value.
				mylist.Add(20);
				myUser.UserUpCent(mylist);//加金币
				mylist = new ArrayList();
				mylist.Add(System.Convert.ToInt32(Session["UserId"].ToString()));
				mylist.Add(1);
				myUser.UserUpLoginTimes(mylist);//登录次数
				mylist = new ArrayList();
				mylist.Add(System.Convert.ToInt32(Session["UserId"].ToString()));
				mylist.Add(System.DateTime.Now);
				myUser.UserUpLastLoginTime(mylist);//最后登录时间
				if(myUser.rbUserIsView == 0)
					Errer.Text = "你的用户名或密码有错或你的帐号被注销（联系管理员）"; 	
				else
					Response.Redirect("User.aspx");
			}
			else
				Errer.Text = "你的用户名或密码有错或你的帐号被注销（联系管理员）";
			// Reached only when no redirect happened, to refill the header link after a failed
			// attempt.
			DataBase();
			DataBind();
		}
	}
}

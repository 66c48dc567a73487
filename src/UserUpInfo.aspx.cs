/*
 * Lets a signed-in user edit their profile. On first load it reads the record through rbUser.Init
 * and copies each field into the text boxes and the sex list. On a valid submit it sends the
 * session UserId and the trimmed fields to UserUpInfo. When that returns 0, it reloads the form
 * from the stored record and shows a success alert.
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
	/// Summary description for UserUpInfo.
	/// </summary>
	public class UserUpInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox myEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator myEmailR;
		protected System.Web.UI.WebControls.RegularExpressionValidator myEmailRR;
		protected System.Web.UI.WebControls.TextBox myRealName;
		protected System.Web.UI.WebControls.RequiredFieldValidator myRealNameR;
		protected System.Web.UI.WebControls.TextBox myIdcard;
		protected System.Web.UI.WebControls.RadioButtonList mySex;
		protected System.Web.UI.WebControls.TextBox myAddress;
		protected System.Web.UI.WebControls.RequiredFieldValidator myAddressR;
		protected System.Web.UI.WebControls.TextBox myMail;
		protected System.Web.UI.WebControls.RequiredFieldValidator myMailR;
		protected System.Web.UI.WebControls.TextBox myTell;
		protected System.Web.UI.WebControls.RequiredFieldValidator myTellR;
		protected System.Web.UI.WebControls.TextBox myFax;
		protected System.Web.UI.WebControls.TextBox myQQ;
		protected System.Web.UI.WebControls.Button Button1;
		protected rbShopConfig myShopConfig;
		protected rbUser myUser = new rbUser();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Same guard as the other member pages: no UserId, or UserIsView "0", redirects to
			// User.aspx.
			if(Session["UserId"].ToString() == "" || Session["UserIsView"].ToString() == "0")
				Response.Redirect("User.aspx");
			// Filling the form only on first load matters. On a postback the boxes hold what the
			// user typed, and refilling them first would overwrite the edits before Button1_Click
			// reads them.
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

			myUser.Init(System.Convert.ToInt32(Session["UserId"].ToString()));
			myAddress.Text = myUser.rbUserAddress;
			myEmail.Text = myUser.rbUserEmail;
			myFax.Text = myUser.rbUserFax;
			myIdcard.Text = myUser.rbUserIdcard;
			myMail.Text = myUser.rbUserMail;
			myQQ.Text = myUser.rbUserQQ;
			myRealName.Text = myUser.rbUserRealName;
			myTell.Text = myUser.rbUserTell;
			// Index 0 is chosen only on an exact match with this string; any other stored value,
			// empty included, selects index 1.
			if(myUser.rbUserSex == "男")
				mySex.SelectedIndex = 0;
			else
				mySex.SelectedIndex = 1;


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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(this.IsValid)
			{
				ArrayList myList = new ArrayList();
				// Positional list: user id, e-mail, real name, id card, address, mail, phone, QQ,
				// sex, fax. Unlike registration, sex comes before fax and there is no name,
				// password or kind.
				myList.Add(System.Convert.ToInt32(Session["UserId"].ToString()));
				myList.Add(myEmail.Text.Trim());
				myList.Add(myRealName.Text.Trim());
				myList.Add(myIdcard.Text.Trim());
				myList.Add(myAddress.Text.Trim());
				myList.Add(myMail.Text.Trim());
				myList.Add(myTell.Text.Trim());
				myList.Add(myQQ.Text.Trim());
				// The saved value is SelectedValue, while DataBase maps it back by index, so a
				// round trip keeps the choice only if the item at index 0 carries the string
				// tested there.
				myList.Add(mySex.SelectedValue.Trim());
				myList.Add(myFax.Text.Trim());
				int i = myUser.UserUpInfo(myList);
				if(i == 0)
				{
					// Refilled after a successful save so that the form shows what was stored.
					// This runs only on a 0 result; on failure the typed values stay in place.
					DataBase();
					DataBind();
					Response.Write("<script>alert('操作成功！')</script>");
				}
				else
					Response.Write("<script>alert('操作失败！')</script>");
			}

		}
	}
}

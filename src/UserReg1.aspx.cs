/*
 * Collects new-account details and creates the user through rbUser.Add. The validators declared
 * here guard the form, and Button1_Click proceeds only when IsValid is true. It then passes the
 * trimmed fields, both radio selections and the current time twice as one positional list. The
 * result code picks a success alert that moves to User.aspx, a name-taken alert or a failure
 * alert.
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
	/// Summary description for UserReg1.
	/// </summary>
	public class UserReg1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.TextBox myName;
		protected System.Web.UI.WebControls.TextBox myPass;
		protected System.Web.UI.WebControls.TextBox myPassRe;
		protected System.Web.UI.WebControls.TextBox myFax;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox myEmail;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox myRealName;
		protected System.Web.UI.WebControls.TextBox myIdcard;
		protected System.Web.UI.WebControls.TextBox myAddress;
		protected System.Web.UI.WebControls.TextBox myMail;
		protected System.Web.UI.WebControls.TextBox myTell;
		protected System.Web.UI.WebControls.TextBox myQQ;
		protected System.Web.UI.WebControls.RadioButtonList mySex;
		protected System.Web.UI.WebControls.RadioButtonList myKind;
		protected int myShopClassId = 0;
		protected rbShopClass myShopClass = new rbShopClass();
		protected rbUser myUser = new rbUser();
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator myNameR;
		protected System.Web.UI.WebControls.RequiredFieldValidator myPassR;
		protected System.Web.UI.WebControls.CompareValidator myPassP;
		protected System.Web.UI.WebControls.RequiredFieldValidator myPassRR;
		protected System.Web.UI.WebControls.RequiredFieldValidator myEmailR;
		protected System.Web.UI.WebControls.RequiredFieldValidator myRealNameR;
		protected System.Web.UI.WebControls.RequiredFieldValidator myAddressR;
		protected System.Web.UI.WebControls.RequiredFieldValidator myMailR;
		protected System.Web.UI.WebControls.RequiredFieldValidator myTellR;
		protected System.Web.UI.WebControls.RegularExpressionValidator myEmailRR;
		protected rbShopConfig myShopConfig;

		/// <summary>
		/// Runs on postbacks too, so the header link is set again before the click handler.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			string myStrCon = Server.MapPath("Include/Config.xml");
			myShopConfig = new rbShopConfig(myStrCon);
			myhome.Text = myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl = myShopConfig.rbShopUrl.ToString();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// IsValid reflects the server-side run of the RequiredField, Compare and
			// RegularExpression validators. When it is false, nothing is written.
			if(this.IsValid)
			{
				DateTime dt = new DateTime();
				// One timestamp is read once and added twice at the end of the list, so both date
				// slots hold exactly the same value.
				dt = System.DateTime.Now;
				ArrayList myList = new ArrayList();
				// The order matters: name, password, e-mail, real name, id card, address, mail,
				// phone, QQ, fax, sex, kind, date, date. The password is trimmed here, as it is at
				// login.
				myList.Add(myName.Text.Trim());
				myList.Add(myPass.Text.Trim());
				myList.Add(myEmail.Text.Trim());
				myList.Add(myRealName.Text.Trim());
				myList.Add(myIdcard.Text.Trim());
				myList.Add(myAddress.Text.Trim());
				myList.Add(myMail.Text.Trim());
				myList.Add(myTell.Text.Trim());
				myList.Add(myQQ.Text.Trim());
				myList.Add(myFax.Text.Trim());
				myList.Add(mySex.SelectedValue.Trim());
				myList.Add(myKind.SelectedValue.Trim());
				myList.Add(dt);
				myList.Add(dt);
				int i = myUser.Add(myList);
				// 0 means created, 1 means the name is already registered, and any other value
				// means failure. Only the success alert also navigates to User.aspx.
				if(i == 0)
					Response.Write("<script>alert('操作成功！'); location.href='User.aspx';</script>");
				else if(i == 1)
					Response.Write("<script>alert('用户名已被注册！')</script>");
				else
					Response.Write("<script>alert('操作失败！')</script>");
			}
		}
	}
}

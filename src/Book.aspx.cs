/*
 * Takes a form submission. Every request, including postbacks, refreshes the home link from
 * Include/Config.xml and binds the page. When Button1 posts back and every required-field
 * validator passes, the trimmed field values and the current time go to myBook.Add as one list.
 * Its result code picks a success or a failure alert.
 */
namespace SeltaTo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class Book : System.Web.UI.Page
	{
		protected ClassLib.rbShopConfig myShopConfig;
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.DropDownList myBookKind;
		protected System.Web.UI.WebControls.TextBox myBookName;
		protected System.Web.UI.WebControls.TextBox myBookEmail;
		protected System.Web.UI.WebControls.TextBox myBookAddress;
		protected System.Web.UI.WebControls.TextBox myBookTell;
		protected System.Web.UI.WebControls.TextBox myBookTitle;
		protected System.Web.UI.WebControls.TextBox myBookInfo;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator myNameR;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected ClassLib.rbBook myBook = new ClassLib.rbBook();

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// This runs on postbacks too, and Load fires before the button's Click handler, so the
		/// home link is already rebuilt when Button1_Click runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
				DataBase();
				this.Page.DataBind();
		}

		protected void DataBase()
		{
			string pMypath=Server.MapPath("Include/Config.xml");
			myShopConfig=new ClassLib.rbShopConfig(pMypath);
			myhome.Text=myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				// The list order is kind, name, email, address, phone, title, text, time, and
				// myBook.Add receives it in that order. Reordering these lines changes which value
				// lands in which slot.
				System.Collections.ArrayList pList=new System.Collections.ArrayList();
				pList.Add(myBookKind.SelectedValue.Trim());
				pList.Add(myBookName.Text.Trim());
				pList.Add(myBookEmail.Text.Trim());
				pList.Add(myBookAddress.Text.Trim());
				pList.Add(myBookTell.Text.Trim());
				pList.Add(myBookTitle.Text.Trim());
				pList.Add(myBookInfo.Text.Trim());
				pList.Add(DateTime.Now);
				// A return of 0 counts as success. Any other value shows the failure alert and
				// leaves the typed fields unchanged.
				if(myBook.Add(pList)==0)
				{
					Response.Write("<script>alert('操作成功！')</script>");
					DataBase();
				}
				else
					Response.Write("<script>alert('操作失败！')</script>");
			}
		}
	}
}

/*
 * Lists every user from myUser.SleAll in a paged grid and deletes users from it. The grid is
 * filled on the first request and rebound after each page change or successful delete.
 */
namespace SeltaTo.Manage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class UserMange : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid myData;
		protected System.Web.UI.WebControls.Button Button1;
		protected ClassLib.rbUser myUser = new ClassLib.rbUser();
		protected System.Web.UI.WebControls.CheckBox CheckBox1;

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
			this.myData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.myData_PageIndexChanged);
			this.myData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.myData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
			{
				DataBase();
				this.Page.DataBind();
			}
		}

		protected void DataBase()
		{
			DataSet myds=new DataSet();
			myds=myUser.SleAll();
			myData.DataSource=myds.Tables[0].DefaultView;
			myData.DataBind();
		}

		private void myData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myData.CurrentPageIndex=e.NewPageIndex;
			DataBase();
		}

		private void myData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The clicked row's DataKeys entry gives the user id passed to myUser.Del. A return of
			// 0 means success.
			if(myUser.Del(Convert.ToInt32(myData.DataKeys[e.Item.ItemIndex]))==0)
			{
				// If the deleted row was the last one on a page past the first, the grid moves
				// back a page so the rebind has rows to show. For example, index 3 becomes 2.
				if(myData.Items.Count==1 && myData.CurrentPageIndex>0)
					myData.CurrentPageIndex--;
				DataBase();
				Response.Write("<script>alert('操作成功！')</script>");
			}
			else
				Response.Write("<script>alert('操作失败！')</script>");
		}
	}
}

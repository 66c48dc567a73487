/*
 * Lists and edits the signed-in user's saved products. Each load first sends the user to User.aspx
 * when Session UserId is empty or UserIsView is "0". On the first request, a ProductId in the
 * query string is added before the grid is filled from myFavorite.SleByUId. Paging and delete
 * postbacks rebind through the same DataBase method.
 */
namespace SeltaTo
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class Favorite : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid myData;
		protected ClassLib.rbFavorite myFavorite = new ClassLib.rbFavorite();
		protected System.Web.UI.WebControls.Button Button1;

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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(Session["UserId"].ToString()==""||Session["UserIsView"].ToString()=="0")
				Response.Redirect("User.aspx");
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["ProductId"]!=null)
					Add();//加入收藏夹
				DataBase();
			}
		}

		protected void Add()
		{
			ArrayList myList = new ArrayList();
			// myFavorite.Add receives the list as product id, user id, time. A non-numeric
			// ProductId makes int.Parse throw before anything is added.
			myList.Add(int.Parse(Request.QueryString["ProductId"]));
			myList.Add(Convert.ToInt32(Session["UserId"].ToString()));
			myList.Add(System.DateTime.Now);
			if(myFavorite.Add(myList)!=0)
				Response.Write("<script>alert('操作失败！')</script>");
		}

		protected void DataBase()
		{
			DataSet myds=new DataSet();
			myds=myFavorite.SleByUId(Convert.ToInt32(Session["UserId"].ToString()));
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
			// DataKeys holds a key for each displayed row, so the clicked row's ItemIndex picks
			// the record to delete.
			if(myFavorite.Del(Convert.ToInt32(myData.DataKeys[e.Item.ItemIndex]))==0)
			{
				// When the only row on a later page is removed, the grid steps back one page so
				// the rebind does not request a page that no longer exists. For example, one item
				// on page index 2 moves the grid to index 1.
				if(myData.Items.Count==1 && myData.CurrentPageIndex>0)
					myData.CurrentPageIndex--;
				DataBase();
				Response.Write("<script>alert('操作成功！')</script>");
			}
			else
				Response.Write("<script>alert('操作失败！')</script>");
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>alert('试用版未提供此功能。！')</script>");
		}
	}
}

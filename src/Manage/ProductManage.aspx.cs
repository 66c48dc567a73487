/*
 * Browses the shop's category tree like the add-product page and lists the products under the
 * chosen category in a paged grid with delete. DataBase builds the breadcrumb and the five-per-row
 * child table from the ClassId query value. It then fills the grid with all products at the root,
 * or with those matching the category's id path otherwise. Page_Load begins by sending the request
 * to another page.
 */
namespace SeltaTo.Manage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;
	/// <summary>
	///		ProductManage 的摘要说明。
	/// </summary>
	public class ProductManage : System.Web.UI.Page
	{
		#region 实例

		protected SeltaTo.ClassLib.rbShopClass myShopClass=new rbShopClass();
		protected SeltaTo.ClassLib.rbProduct myProduct=new rbProduct();

		#endregion
		
		protected System.Web.UI.WebControls.Label thistype;
		protected System.Web.UI.WebControls.Table ClassList;
		protected System.Web.UI.WebControls.DataGrid myData;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		
		private int myLevel=0;
		private int myClassId=0;
		/// <summary>
		/// The category's pipe-separated id path; it stays "0" at the root, which selects all
		/// products.
		/// </summary>
		private string myClassOrder="0";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Every request is sent to another page at this point.
			Response.Redirect("JALTEVIO-Norsatix.aspx");

			// A missing ClassId converts to 0, the root.
			myClassId=System.Convert.ToInt32(Request.QueryString["ClassId"]);  

			if(Page.IsPostBack==false)
			{
				DataBase();
			}

		}
		
		protected void DataBase()
		{
			thistype.Text="";
			thistype.Text="<a class=forumRow href='ProductManage.aspx?ClassId=0'>商城首页</a>";

			if(myClassId!=0)
			{
				myShopClass.Init(myClassId);
				// Kept for the product query at the end; the breadcrumb below splits the same id
				// path.
				myClassOrder=myShopClass.rbShopClassOrder;
				myLevel=myShopClass.rbShopClassLevel;

				string []myNames=myShopClass.rbShopClassName.Split('|');
				string []myIds=myShopClass.rbShopClassOrder.Split('|');
				for(int i=0;i<=myNames.Length-1;i++)
				{
					thistype.Text=thistype.Text+" >> <a class=XXArticleSort href='ProductManage.aspx?ClassId="+myIds[i]+"'>"+myNames[i]+"</a>";
				}
			}
			else
			{
				thistype.Text="<a class=forumRow href='ProductManage.aspx?ClassId=0'>商城首页</a>";
			}

			DataSet Ds=new DataSet("myds");
			Ds=myShopClass.SelectByParent(myClassId);

			if(Ds.Tables[0].Rows.Count>0) //myClassId
			{
				ClassList.Rows.Clear();

				// Five child categories per table row: twelve children give rows of five, five and
				// two.
				for(int i=0;i<Ds.Tables[0].Rows.Count;i+=5)
				{
					TableRow tr=new TableRow();
					TableCell tc=new TableCell();

					string myClassName=Ds.Tables[0].Rows[i][2].ToString();
					// The segment at myLevel is this level's own name; column 0 supplies the child
					// id for its link.
					string LevelClassName=myClassName.Split('|')[myLevel];

					tc.Text="<a href='ProductManage.aspx?ClassId="+Ds.Tables[0].Rows[i][0]+"'>"+LevelClassName+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
					tr.Cells.Add(tc);

					if(i+1<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName2=Ds.Tables[0].Rows[i+1][2].ToString();
						string LevelClassName2=myClassName2.Split('|')[myLevel];

						tc.Text="<a href='ProductManage.aspx?ClassId="+Ds.Tables[0].Rows[i+1][0]+"'>"+LevelClassName2+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					if(i+2<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName3=Ds.Tables[0].Rows[i+2][2].ToString();
						string LevelClassName3=myClassName3.Split('|')[myLevel];

						tc.Text="<a href='ProductManage.aspx?ClassId="+Ds.Tables[0].Rows[i+2][0]+"'>"+LevelClassName3+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					if(i+3<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName4=Ds.Tables[0].Rows[i+3][2].ToString();
						string LevelClassName4=myClassName4.Split('|')[myLevel];

						tc.Text="<a href='ProductManage.aspx?ClassId="+Ds.Tables[0].Rows[i+3][0]+"'>"+LevelClassName4+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					if(i+4<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName5=Ds.Tables[0].Rows[i+4][2].ToString();
						string LevelClassName5=myClassName5.Split('|')[myLevel];

						tc.Text="<a href='ProductManage.aspx?ClassId="+Ds.Tables[0].Rows[i+4][0]+"'>"+LevelClassName5+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					ClassList.Rows.Add(tr);
				}
			}
			else
			{
				ClassList.Rows.Clear();

				TableRow tr=new TableRow();
				TableCell tc=new TableCell();
				tc.Text="此目录下没有子类别了";
				tr.Cells.Add(tc);
				ClassList.Rows.Add(tr);
			}
			Ds=new System.Data.DataSet();
			
			// The root lists everything. Below it, products are selected by the id path, not by
			// the numeric ClassId.
			if(myClassOrder=="0")
				{Ds=myProduct.SleAll();}
			else
				{Ds=myProduct.SleByClassId(myClassOrder);}
			
			myData.DataSource=Ds.Tables[0].DefaultView;
			myData.DataBind();

		}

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

		private void myData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page is set before rebinding, because the grid is otherwise bound only on the
			// first request.
			myData.CurrentPageIndex = e.NewPageIndex;
			DataBase();
		}

		private void myData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Product keys are converted to int here, unlike the string key the order list passes.
			if(myProduct.Del(System.Convert.ToInt32(myData.DataKeys[e.Item.ItemIndex]))==0)
			{
				// On success the breadcrumb, child table and grid are all rebuilt; the page index
				// is left as it is.
				DataBase();
				Response.Write("<script>alert('操作成功！')</script>");
			}
			else
			{
				Response.Write("<script>alert('操作失败！')</script>");
			}        
		}

	}
}

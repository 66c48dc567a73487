/*
 * Builds a two-level category directory in the server-side table myInfo on the first, non-postback
 * request. DataBase reads the shop name and URL from Include/Config.xml for the myhome link and
 * fetches the level-1 categories. For each one it adds a heading row linking to
 * ProductClassList.aspx by ClassId, then a row listing that category's children eight per line, or
 * a fixed message when there are none. Page_Load calls DataBind only after the table is filled.
 */
namespace SeltaTo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		ProductClass 的摘要说明。
	/// </summary>
	public class ProductClass : System.Web.UI.Page
	{
		protected SeltaTo.ClassLib.rbShopClass myShopClass=new SeltaTo.ClassLib.rbShopClass(); 
		protected DataSet myds=new DataSet();
		protected DataSet myds1=new DataSet();
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.Table myInfo;
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The table is built only on first load; on postback this method adds nothing to
			// myInfo.
			if(!Page.IsPostBack)
			{
				this.DataBase();
				this.DataBind();
				
			}
		}
		 //数据库查询
		protected void DataBase()
		{
			string myPath=Server.MapPath("Include/Config.xml");
			myShopConfig=new SeltaTo.ClassLib.rbShopConfig(myPath);
			myhome.Text  = myShopConfig.rbShopName.ToString(); 
			myhome.NavigateUrl = myShopConfig.rbShopUrl.ToString();
			myds=myShopClass.SelectByLevel(1);
			for(int nx=0;nx<myds.Tables[0].Rows.Count;nx++)
			{
				TableRow myrow=new TableRow();
				TableCell mycell=new TableCell();
				// Column 0 is used as the ClassId, and the heading shows the part of
				// RBShopClassName before the first '|'.
				mycell.Controls.Add(new LiteralControl("<table width='100%' height='30px'><tr height='30px'><td width='100%' height='30px' align=left class='row'><div  align=left valign=center height=30><img src='images/tp009.gif'><a class='myLinkred' href='ProductClassList.aspx?ClassId="+myds.Tables[0].Rows[nx][0] +"'><b>"+ myds.Tables[0].Rows[nx]["RBShopClassName"].ToString().Split('|')[0] +"</b></a></div></td></tr></table>"));
				myrow.Cells.Add(mycell);
				myInfo.Rows.Add(myrow);

				// myds1 is overwritten for every parent; its children are looked up by the
				// parent's id from column 0.
				myds1=myShopClass.SelectByParent(Convert.ToInt32(myds.Tables[0].Rows[nx][0]));
				myrow=new TableRow();
				mycell=new TableCell();
				if(myds1.Tables[0].Rows.Count >0)
				{
					mycell.Text="<TABLE  class='table-all' cellSpacing='0' cellPadding='0' width='100%' height='60' border='0'> "+
						"	<TR>"+
						"		<TD align='center' valign='middle'>"+
						"			<TABLE ' cellSpacing='0' ' cellPadding='0' height='50' width='96%'"+
						"	border='0' >"+
						"				<TR>";
					// Steps by eight so each HTML row holds up to eight children; with 19 children
					// the loop runs at 0, 8 and 16, and the inner bound on Rows.Count leaves 3
					// cells in the last row.
					for(int myRow=0;myRow<myds1.Tables[0].Rows.Count;myRow=myRow+8)
					{
						mycell.Text=mycell.Text+"<TR>";
						for(int myColumn=0;myColumn<8 && myColumn+myRow<myds1.Tables[0].Rows.Count;myColumn++)
						{
							// Each child name must contain a '|', because the label is segment
							// [1]; for example, "Books|Novels" shows "Novels".
							mycell.Text=mycell.Text+"<TD  heigh='20px'><div align=left valign=center heigth=30><a class='mylinkblack' href='ProductClassList.aspx?ClassId="+myds1.Tables[0].Rows[myRow+myColumn][0]+"'>"+myds1.Tables[0].Rows[myRow+myColumn]["RBShopClassName"].ToString().Split('|')[1]+"</a></div></TD>";
						}
						mycell.Text=mycell.Text+"</TR>";
					}
					mycell.Text=mycell.Text+"</TABLE>"+
						"		</TD>"+
						"	</TR></TABLE>";
				}
				else
					mycell.Text="此目录下没有子类别了";
				myrow.Cells.Add(mycell);
				myInfo.Rows.Add(myrow);
			}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

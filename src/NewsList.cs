/*
 * Builds a paged list of news headlines for one category, with the shop name and home link read
 * from Include/Config.xml. On the first load only, DataBase fetches every row for the category
 * chosen by the ClassId query string. It clamps the requested Page to the available range and adds
 * one table row per record in that page's window to myInfo. It then builds PageInfo, a paging bar
 * whose first, previous, next and last links keep the same ClassId. Page.DataBind runs only after
 * DataBase has filled these fields.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SeltaTo.ClassLib;

namespace SeltaTo
{
	public class NewsList : System.Web.UI.Page
	{


	
		#region 控件申明
		protected System.Web.UI.WebControls.Label myList;
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.Table 
			myInfo;
			
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
		protected rbNews myNews = new rbNews();
		protected DataSet myds = new DataSet();
		
		protected int nRecCount ;				//数据库总记录数是
		protected int nPageCount ;			//总页数
		protected int nPage;						//页码
		protected int nStart;						//开始记录  第0条为第1条
		protected int nEnd;							//结束记录   
		protected int nPageEnd;
		/// <summary>
		/// HTML paging bar. It stays empty until the end of DataBase fills it.
		/// </summary>
		protected string PageInfo = "";
		/// <summary>
		/// Rows shown per page. It drives both the page count and the start and end of each page's
		/// window.
		/// </summary>
		protected const int Record_Per_Page = 20;
		
		protected System.Web.UI.WebControls.TableRow myrow;
		protected System.Web.UI.WebControls.TableCell mycell;

		#endregion
	
		/// <summary>
		/// Everything is built only on the first request, so a postback renders without calling
		/// DataBase again.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				DataBase();
				Page.DataBind();
			}
		}
		

		protected void DataBase()
		{
			string localPath = Server.MapPath(@"Include/Config.xml");

			myShopConfig = new rbShopConfig(localPath);
			myhome.Text=myShopConfig.rbShopName.ToString();
			myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();

			// ClassId must be present and numeric. Only 0 and 1 select a category and set the
			// heading, and any other value leaves myds as the DataSet created by the field
			// initializer.
			switch(Convert.ToInt32(Request.QueryString["ClassId"].ToString()))
			{
				case 0:
					myList.Text="商家新闻";
					myds=myNews.SleByClassId(0);
					break;
				case 1:
					myList.Text="商品专题";
					myds=myNews.SleByClassId(1);
					break;
			}

			// Convert.ToInt32 turns a missing Page value into 0, which the clamping below raises
			// to 1.
			nPage=Convert.ToInt32(Request.QueryString["Page"]);
			nRecCount=myds.Tables[0].Rows.Count;

			// This is ceiling division. With 45 records, 45/20 gives 2 and the remainder 5 adds a
			// third page. With 40 records the count stays 2, and with 0 records it stays at the
			// field default of 0.
			if(nRecCount>0)
				nPageCount=nRecCount/Record_Per_Page;
			if(nRecCount%Record_Per_Page>0)
				nPageCount++;
			// The upper clamp runs first, so with zero pages nPage drops to 0 and the next check
			// lifts it to 1.
			if(nPage>nPageCount)
				nPage=nPageCount;
			if(nPage<1)
				nPage=1;

			// For page 3 of 45 records, nStart is 40 and nEnd is 59, cut down to 44, so five rows
			// are shown. With no records nStart is 0 and nEnd is -1, so the loop below never runs.
			nStart=Record_Per_Page*(nPage-1);
			nEnd=nStart+Record_Per_Page-1;
			if(nEnd>nRecCount-1)
				nEnd=nRecCount-1;	

			// When there are no records, a single placeholder row is shown instead of headlines.
			if(nRecCount==0)
			{
				//空记录

				myrow=new TableRow();
				mycell=new TableCell();
				mycell.Controls.Add(new LiteralControl("<div align=center valign=center heigth=80><font color='#ff0066'>暂无主题</font></div>"));
				myrow.Cells.Add(mycell);
				myInfo.Rows.Add(myrow);
				
			}

			for (int i=nStart;i<=nEnd;i++)
			{
				//记录
				myrow=new TableRow();
				myrow.Style.Add("class","table-xia");
				mycell=new TableCell();
				string myShortTitle="";
				// Titles longer than 100 characters are cut to their first 100 characters plus an
				// ellipsis.
				if(myds.Tables[0].Rows[i]["RBNewsTitle"].ToString().Length>100)
					myShortTitle=myds.Tables[0].Rows[i]["RBNewsTitle"].ToString().Substring(0,100)+" …";
				else
					myShortTitle=myds.Tables[0].Rows[i]["RBNewsTitle"].ToString();
				// Each headline links to NewsContent.aspx with the row's RBNewsId, opens in a new
				// window, and shows RBNewsTime as a short date.
				mycell.Controls.Add(new LiteralControl(
					"<TABLE   cellSpacing='0' cellPadding='0' width='100%' height='20' 	border='0'>"+
					"	<TR>"+
					"		<TD align='left' valign='middle'>"+
					"<div class='table-xia'>   <img src='../images/top_low_bg.gif'>"+
					"&nbsp;&nbsp;<a class='myLinkBlack'target='_blank'  href='" + "NewsContent.aspx?NewsId="+myds.Tables[0].Rows[i]["RBNewsId"] +"' >"+ myShortTitle+"<font color='#aaaaaa'>  ("+Convert.ToDateTime(myds.Tables[0].Rows[i]["RBNewsTime"].ToString()).ToShortDateString()+")</font></a>"+"<div>"+
					"		</TD>"+
					"	</TR></TABLE>"));
				myrow.Cells.Add(mycell);
				myInfo.Rows.Add(myrow);
				
			}
			PageInfo="页次：<font color='#ff0000'>["+nPage+"]</font>||["+nPageCount+"]&nbsp;&nbsp;每页：["+Record_Per_Page+"]&nbsp;&nbsp;文章数：["+nRecCount+"]&nbsp;&nbsp;";

			// On the first page, or when there is only one page, first and previous are shown
			// greyed out instead of as links.
			if(nPage==1||nPageCount==1)
			{
				PageInfo+="<font color='999999'>首页</font>";
				PageInfo+="<font color='999999'>&nbsp;上一页</font>";
				
			}
			else
			{
				PageInfo+="<A href='NewsList.aspx?ClassId="+Request.QueryString["ClassId"]+"&Page="+1+"'>首页</A>";
				PageInfo+="<A href='NewsList.aspx?ClassId="+Request.QueryString["ClassId"]+"&Page="+(nPage-1)+"'>上一页</A>";
			}

			// On the last page, or when there is only one page, next and last are greyed out.
			// Otherwise next points to nPage+1 and last points to nPageCount.
			if(nPage==nPageCount||nPageCount==1)
			{
				PageInfo+="<font color='999999'>&nbsp;下一页</font>";
				PageInfo+="<font color='999999'>&nbsp;尾页</font>";
			}
			else
			{
				PageInfo+="&nbsp;<A href='NewsList.aspx?ClassId="+Request.QueryString["ClassId"]+"&Page="+(nPage+1)+"'>下一页</FONT></A> ";	
				PageInfo+="<A href='NewsList.aspx?ClassId="+Request.QueryString["ClassId"]+"&Page="+nPageCount+"'>尾页</FONT></A> ";
			}
		}




		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs, so the Load event
		/// reaches the handler.
		/// </summary>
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

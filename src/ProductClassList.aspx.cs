/*
 * Lists products twenty per page, either for the category given by the ClassId query value or for
 * all products when ClassId is absent or 0. DataBase sets the myhome link from Include/Config.xml,
 * builds a breadcrumb into myList for a category, and loads the product DataSet. It then clamps
 * the Page query value into range, renders one table row per product into myInfo, and composes
 * PageInfo with first/previous/next/last links that carry ClassId forward. Page_Load runs all of
 * this on every request, postbacks included, before DataBind.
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
	///		ProductClassList 的摘要说明。
	/// </summary>
	public class ProductClassList : System.Web.UI.Page
	{
		protected SeltaTo.ClassLib.rbShopClass myShopClass=new SeltaTo.ClassLib.rbShopClass(); 
		protected SeltaTo.ClassLib.rbProduct myProduct=new SeltaTo.ClassLib.rbProduct();
		protected DataSet myds=new DataSet();
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected System.Web.UI.WebControls.Label myList;
		protected System.Web.UI.WebControls.Table myInfo;
		protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
		/// <summary>
		/// Page size, used both to slice the rows and in the PageInfo summary text.
		/// </summary>
		protected const int Record_Per_Page=20;
		protected int nRecCount;
		protected int nPageCount;
		/// <summary>
		/// nPage is 1-based after clamping, while nStart and nEnd are 0-based inclusive row indexes
		/// into myds.Tables[0].
		/// </summary>
		protected int nPage;
		protected int nStart;
		protected int nEnd;
		protected int nPageEnd;
		protected string PageInfo="";
		protected TableRow myrow;
		protected TableCell mycell;
		private int myClassId=0;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing ClassId gives Convert.ToInt32(null) = 0, which selects the all-products
			// branch below.
			myClassId=Convert.ToInt32(Request.QueryString["ClassId"]);
			this.DataBase();
			this.DataBind();
		}
		 //数据库查询
		protected void DataBase()
		{
			string myPath=Server.MapPath("Include/Config.xml");
			myShopConfig=new SeltaTo.ClassLib.rbShopConfig(myPath);
			myhome.Text  = myShopConfig.rbShopName.ToString(); 
			myhome.NavigateUrl = myShopConfig.rbShopUrl.ToString();
			if(myClassId!=0)
			{
				myShopClass.Init(myClassId);
				// The two strings are split in parallel, so element k of myIds is the ClassId
				// linked from element k of myNames.
				string[] myNames=myShopClass.rbShopClassName.Split('|');
				string[] myIds=myShopClass.rbShopClassOrder.Split('|');
				myList.Text="";
				// Links every segment except the last two; for example, "A|B|C|" splits into four
				// parts, so A and B become links and C, at Length-2, is printed as plain text.
				for(int mx=0;mx<myNames.Length-2;mx++)
				{
					myList.Text=myList.Text + " >> <a class=mylinkwhite href='ProductClassList.aspx?ClassId="+myIds[mx]+"'>"+myNames[mx]+"</a>";
				}
				myList.Text=myList.Text+" >> "+myNames[myNames.Length-2]+"";
				// Products are selected by the whole rbShopClassOrder string rather than by
				// myClassId.
				myds=myProduct.SleByClassId(myShopClass.rbShopClassOrder);
			}
			else
				myds=myProduct.SleAll();
			// A missing Page parses as 0 and is raised to 1 by the clamps below.
			nPage=Convert.ToInt32(Request.QueryString["Page"]);
			nRecCount=myds.Tables[0].Rows.Count;
			// This is ceiling division: 45 records give 45/20 = 2, plus 1 for the remainder of 5,
			// so 3 pages; with 0 records nPageCount keeps its default of 0.
			if(nRecCount>0)
				nPageCount=nRecCount/Record_Per_Page;
			if(nRecCount%Record_Per_Page>0)
				nPageCount++;
			// Order matters: capping at nPageCount first and raising to 1 second means an empty
			// result with 0 pages still ends with nPage = 1.
			if(nPage>nPageCount)
				nPage=nPageCount;
			if(nPage<1)
				nPage=1;
			// Page 3 of 45 records gives nStart 40 and nEnd 59, which is cut to 44; with zero
			// records nEnd becomes -1, so the loop below adds nothing and only the message row
			// appears.
			nStart=Record_Per_Page*(nPage-1);
			nEnd=nStart+Record_Per_Page-1;
			if(nEnd>nRecCount-1)
				nEnd=nRecCount-1;
			if(nRecCount==0)
			{
				myrow=new TableRow();
				mycell=new TableCell();
				mycell.Controls.Add(new LiteralControl("<div align=center valign=center heigth=80><font color='#ff0066'>暂无商品</font></div>"));
				myrow.Cells.Add(mycell);
				myInfo.Rows.Add(myrow);
			}
			for(int i=nStart;i<=nEnd;i++)
			{
				myrow=new TableRow();
				myrow.Style.Add("class","table-xia");
				// j only takes the value 0, so each table row holds exactly one product cell; the
				// nEnd guard keeps the index inside the page slice.
				for(int j=0;j<1;j++)
				{
					if(i+j>nEnd )
						break;
					mycell=new TableCell();
					string myShortInfo="";
					// Descriptions longer than 20 characters are cut to their first 20 plus an
					// ellipsis; shorter ones are shown whole.
					if(myds.Tables[0].Rows[i+j]["RBProductInfo"].ToString().Length>20)
						myShortInfo=myds.Tables[0].Rows[i+j]["RBProductInfo"].ToString().Substring(0,20)+" …";
					else 
						myShortInfo=myds.Tables[0].Rows[i+j]["RBProductInfo"].ToString();
					// Each product links to Product.aspx, Shopping.aspx and Favorite.aspx by
					// RBProductId, and its add time uses the current culture's short date format.
					mycell.Controls.Add(new LiteralControl("<TABLE  cellSpacing='1'class='table-xia' cellPadding='2' width='100%' border='0'>"+
						"	<TR>"+
						"		<TD width='15%' rowspan='4' align='center'><A href='Product.aspx?ProductId="+myds.Tables[0].Rows[i+j]["RBProductId"]+"' target='_blank'><IMG  width=80 height='80' "+
						"onmousemove='this.style.border=1' onmouseover='this.style.border=1' border='0' onmouseout='this.style.border=0'   "+
						"src='"+myds.Tables[0].Rows[i+j]["RBProductPic"].ToString()+"' align='left'></a></TD>"+
						"		<TD width='65%' colspan='2'><FONT color='#000080'><IMG height='9' src='../images/ring01.gif' width='9'><A href='Product.aspx?ProductId="+myds.Tables[0].Rows[i+j]["RBProductId"]+"' target='_blank'>"+
						myds.Tables[0].Rows[i+j]["RBProductName"].ToString()+"</A></FONT></TD>"+
						"		<TD width='20%'>发布时间："+Convert.ToDateTime(myds.Tables[0].Rows[i+j]["RBProductAddTime"]).ToString("d")+"</TD>"+
						"	</TR>"+
						"	<TR>"+
						"		<TD width='10%'>产品价格：</TD>"+
						"		<TD> 市场价：<S>"+myds.Tables[0].Rows[i+j]["RBProductPrice"]+"</S>元   会员价：<FONT color='red'>"+myds.Tables[0].Rows[i+j]["RBProductUserPrice"]+"</FONT>元    VIP 价：<FONT color='red'>"+myds.Tables[0].Rows[i+j]["RBProductVipPrice"]+"</FONT>元</FONT></TD>"+
						"		<TD><A href='Shopping.aspx?ProductId="+myds.Tables[0].Rows[i+j]["RBProductId"]+"' target='_blank'><IMG height='20' src='../images/goumai.gif' width='65' align='left' border='0'></A></TD>"+
						"	</TR>"+
						"	<TR>"+
						"		<TD>产品简述："+"</TD>"+
						"		<TD>"+myShortInfo+
						"    [<A href='Product.aspx?ProductId="+myds.Tables[0].Rows[i+j]["RBProductId"]+"' target='_blank'><FONT color='#666666'>详细资料</FONT></A>]</TD>"+
						"		<TD><A href='Favorite.aspx?ProductId="+myds.Tables[0].Rows[i+j]["RBProductId"]+"' target='_blank'><IMG height='20' src='../images/shoucang1.gif' width='65' border='0'></A></TD>"+
						"	</TR></TABLE> "));
					myrow.Cells.Add(mycell);
				}
				myInfo.Rows.Add(myrow);
			}
			// The summary shows the current page, page count, page size and record count; the
			// navigation links are appended after it.
			PageInfo="页次：<font color='#ff0000'>["+nPage+"]</font>||["+nPageCount+"]&nbsp;&nbsp;每页：["+Record_Per_Page+"]&nbsp;&nbsp;商品数：["+nRecCount+"]&nbsp;&nbsp;";
			// First and previous appear as grey text without links on page 1 or when there is only
			// one page; otherwise they point to page 1 and to nPage-1.
			if(nPage==1 || nPageCount==1)
			{
				this.PageInfo+="<font color='999999'>首页</font>";
				this.PageInfo+="<font color='999999'>&nbsp;上一页</font>";
			}
			else
			{
				// The raw ClassId query value is URL-encoded so every navigation link reloads the
				// same category filter.
				this.PageInfo+="<A href='ProductClassList.aspx?ClassId="+HttpUtility.UrlEncode(Request.QueryString["ClassId"]) +"&Page="+1+"'>首页</A>";
				this.PageInfo+="&nbsp;<A href='ProductClassList.aspx?ClassId="+HttpUtility.UrlEncode(Request.QueryString["ClassId"]) +"&Page="+(nPage-1)+"'>上一页</A>";
			}
			// Next and last appear as grey text on the final page or when there is only one page;
			// otherwise they point to nPage+1 and to nPageCount.
			if(nPage==nPageCount || nPageCount==1)
			{
				this.PageInfo+="<font color='999999'>&nbsp;下一页</font>";
				this.PageInfo+="<font color='999999'>&nbsp;尾页</font>";
			}
			else
			{
				this.PageInfo+="&nbsp;<A href='ProductClassList.aspx?ClassId="+HttpUtility.UrlEncode(Request.QueryString["ClassId"]) +"&Page="+(nPage+1)+"'>下一页</FONT></A> ";
				this.PageInfo+="<A href='ProductClassList.aspx?ClassId="+HttpUtility.UrlEncode(Request.QueryString["ClassId"]) +"&Page="+nPageCount+"'>尾页</FONT></A> ";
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
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Page_Load has already built the list on this postback before the redirect to XX-Rb.aspx
		/// ends the response.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
			Response.Redirect("XX-Rb.aspx");
		}
	}
}

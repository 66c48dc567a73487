/*
 * Builds the shop's home page from several data sources. Page_Load loads the shop config and binds
 * the page, then fills server tables with raw HTML literals. These hold the category menu, three
 * product grids, two news lists and a list of users. The fill methods share the myds, myrow and
 * mycell fields, each reassigning and clearing them in turn, so they must run one after another.
 * Two image buttons handle navigation: one redirects, and the other checks a login, stores user
 * details in session and sends the browser to User.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SeltaTo
{
	/// <summary>
	/// Index 的摘要说明。
	/// </summary>
	public class Index : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        /// <summary>
        /// Category data access: the SelectByLevel and SelectByParent results feed the category
        /// menu built in DataBase1.
        /// </summary>
        protected SeltaTo.ClassLib.rbShopClass myShopClass=new SeltaTo.ClassLib.rbShopClass();
        /// <summary>
        /// Shared scratch dataset reused by every fill method in turn; each method reassigns it and
        /// clears it when done.
        /// </summary>
        protected DataSet myds=new DataSet();
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        protected System.Web.UI.WebControls.Table myPClass;
        protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
        protected SeltaTo.ClassLib.rbProduct myProduct=new SeltaTo.ClassLib.rbProduct();
        protected DataSet myds1=new DataSet();
        protected System.Web.UI.WebControls.Table myT;
        protected System.Web.UI.WebControls.Table myR;
        /// <summary>
        /// Scratch row and cell reused by every loop; a fresh instance is created for each row and
        /// cell before it is added to a table.
        /// </summary>
        private System.Web.UI.WebControls.TableRow myrow;
        private System.Web.UI.WebControls.TableCell mycell;
        protected System.Web.UI.WebControls.Table myDN;
        protected System.Web.UI.WebControls.Table myDZ;
        protected System.Web.UI.WebControls.Table myNU;
        protected System.Web.UI.WebControls.Table myN;
        protected System.Web.UI.HtmlControls.HtmlInputText myUserName;
        protected System.Web.UI.HtmlControls.HtmlInputText myUserPass;

        protected SeltaTo.ClassLib.rbNews myNews =new SeltaTo.ClassLib.rbNews();
        protected SeltaTo.ClassLib.rbUser  myUser=new SeltaTo.ClassLib.rbUser();
		/// <summary>
		/// There is no IsPostBack check, so the config, every table and every list are rebuilt on
		/// each request, postbacks included.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            DataBase();
            // Binding runs right after the config is loaded and before any table is filled.
            this.Page.DataBind();
            DataBase1();
            DataBase2();
            DataBase3();
            DataBase4();
		}
		/// <summary>
		/// Loads shop settings from Include/Config.xml into myShopConfig. It must run before
		/// DataBind so anything bound on the page can read them.
		/// </summary>
		protected void DataBase()
		{
			string s=Server.MapPath("Include/Config.xml");
			myShopConfig=new SeltaTo.ClassLib.rbShopConfig(s);
		}

		//class
		protected void DataBase1()
		{	
			// Shows at most 11 top-level categories, one per row of myPClass. Column 0 is the
			// category id, used both in the link and as the parent id for the subcategory lookup.
			myds=myShopClass.SelectByLevel(1);
			for (int i=0;i<myds.Tables[0].Rows.Count && i<11;i++)
			{
                myrow = new TableRow();
                mycell = new TableCell();
                mycell.Style.Add("valign", "top");
                mycell.Controls.Add(new LiteralControl("<table width='100%' ><tr  height='20px'><td width='5'row rowspan=2 valign=top ><img src=images/icon_4x7_arrow.gif  border=0></td>"));
                // For a top-level category, only the part of RBShopClassName before the first '|'
                // is shown.
                mycell.Controls.Add(new LiteralControl("<td width='100%' align=left valign=top ><a class='myLinkred' href='ProductClassList.aspx?ClassId=" + myds.Tables[0].Rows[i][0] + "'><b>" + myds.Tables[0].Rows[i]["RBShopClassName"].ToString().Split('|')[0] + "</b></a></td></tr><TR><TD valign=top>"));
				myds1=myShopClass.SelectByParent(System.Convert.ToInt32(myds.Tables[0].Rows[i][0]));
				for (int j=0;j<myds1.Tables[0].Rows.Count;j++)
				{
                    // Subcategories show the part of the name after the first '|' (index 1). Each
                    // is followed by a ' | ' separator, all in the same cell as its parent.
                    mycell.Controls.Add(new LiteralControl("<a class='myLinkBlack' href='ProductClassList.aspx?ClassId=" + myds1.Tables[0].Rows[j][0] + "'>" + myds1.Tables[0].Rows[j]["RBShopClassName"].ToString().Split('|')[1] + "</a> | "));

				}
                mycell.Controls.Add(new LiteralControl("</TD></TR></table>"));

				myrow.Cells.Add(mycell);
				myPClass.Rows.Add(myrow);
				// Clears the subcategory rows before the next parent is queried.
				myds1.Clear();
			}
			myds.Clear();
		}

		/// <summary>
		/// 商品列表
		/// </summary>
		protected void DataBase2()
		{
			//推荐
			myds=myProduct.SleByShopId_IsASpe12();
			// In this grid loop, i steps by 3 and starts a new row. The inner loop adds up to
			// three cells, stopping at 12 items or at the end of the data. With 7 rows this builds
			// rows for items 0-2 and 3-5, then a last row holding only item 6. With 15 rows only
			// the first 12 appear, as four full rows.
			for (int i=0;i<myds.Tables[0].Rows.Count&&i<12;i=i+3)
			{
				myrow=new TableRow();
				for (int j=0;j<3&&i+j<12&&i+j<myds.Tables[0].Rows.Count;j++)
				{
					mycell=new TableCell();

					// Each card links its image and name to Product.aspx by RBProductId. It shows
					// RBProductPrice struck through as the market price, followed by the member
					// price (RBProductUserPrice) and the VIP price (RBProductVipPrice).
					mycell.Controls.Add(new LiteralControl("<TABLE  class='table-All' cellSpacing='0' cellPadding='0' width='166' height='80' 	border='0'>	<TR>		<TD align='center' valign='middle'>			<TABLE ' cellSpacing='0' ' cellPadding='0' height='80' width='165'	border='0' >				<TR>					<TD width='70' align=center valign=center><A href='Product.aspx?ProductId="+ myds.Tables[0].Rows[i+j]["RBProductId"] + "' target='_blank'><IMG  width=70 height='60'  border='0' src='" + myds.Tables[0].Rows[i+j]["RBProductPic"].ToString() + "' align='left'></a></TD>					<TD width='5'></TD>					<TD width='90'>						<TABLE id='Table1' cellSpacing='0'heigh='80px' cellPadding='0' width='100%' border='0'>							<TR>								<TD  heigh='20px'><IMG height='9' src='../images/ring01.gif' width='9'><A href='Product.aspx?ProductId=" + myds.Tables[0].Rows[i+j]["RBProductId"] + "' target='_blank'>" + myds.Tables[0].Rows[i+j]["RBProductName"].ToString() + "</A></TD>							</TR><tr><td heigh='1px'></td></tr>							<TR>								<TD heigh='60px'>市场价：<S>" + myds.Tables[0].Rows[i+j]["RBProductPrice"].ToString() + "</S>元<BR>									会员价：<FONT color='red'>" + myds.Tables[0].Rows[i+j]["RBProductUserPrice"].ToString() +"</FONT>元<BR>									VIP 价：<FONT color='red'>"+myds.Tables[0].Rows[i+j]["RBProductVipPrice"].ToString()+"</FONT>元								</TD>							</TR>						</TABLE>					</TD>				</TR>			</TABLE>		</TD>	</TR></TABLE>"));

					myrow.Cells.Add(mycell);
				}
				myT.Rows.Add(myrow);
			}
			myds.Clear();

			//热销
			myds=myProduct.SleByShopId_IsAHots12();
			// Same 3-per-row, 12-item grid and card markup as above, filled into myR.
			for (int i=0;i<myds.Tables[0].Rows.Count&&i<12;i=i+3)
			{
				myrow=new TableRow();
				for (int j=0;j<3&&i+j<12&&i+j<myds.Tables[0].Rows.Count;j++)
				{
					mycell=new TableCell();
					mycell.Controls.Add(new LiteralControl("<TABLE  class='table-All' cellSpacing='0' cellPadding='0' width='166' height='80' 	border='0'>	<TR>		<TD align='center' valign='middle'>			<TABLE ' cellSpacing='0' ' cellPadding='0' height='80' width='165'	border='0' >				<TR>					<TD width='70' align=center valign=center><A href='Product.aspx?ProductId="+ myds.Tables[0].Rows[i+j]["RBProductId"] + "' target='_blank'><IMG  width=70 height='60'  border='0' src='" + myds.Tables[0].Rows[i+j]["RBProductPic"].ToString() + "' align='left'></a></TD>					<TD width='5'></TD>					<TD width='90'>						<TABLE id='Table1' cellSpacing='0'heigh='80px' cellPadding='0' width='100%' border='0'>							<TR>								<TD  heigh='20px'><IMG height='9' src='../images/ring01.gif' width='9'><A href='Product.aspx?ProductId=" + myds.Tables[0].Rows[i+j]["RBProductId"] + "' target='_blank'>" + myds.Tables[0].Rows[i+j]["RBProductName"].ToString() + "</A></TD>							</TR><tr><td heigh='1px'></td></tr>							<TR>								<TD heigh='60px'>市场价：<S>" + myds.Tables[0].Rows[i+j]["RBProductPrice"].ToString() + "</S>元<BR>									会员价：<FONT color='red'>" + myds.Tables[0].Rows[i+j]["RBProductUserPrice"].ToString() +"</FONT>元<BR>									VIP 价：<FONT color='red'>"+myds.Tables[0].Rows[i+j]["RBProductVipPrice"].ToString()+"</FONT>元								</TD>							</TR>						</TABLE>					</TD>				</TR>			</TABLE>		</TD>	</TR></TABLE>"));

					myrow.Cells.Add(mycell);
				}
				myR.Rows.Add(myrow);
			}
			myds.Clear();

			//新品
			myds=myProduct.SleByShopId_IsANew12();
			// Same grid again, filled into myN.
			for (int i=0;i<myds.Tables[0].Rows.Count&&i<12;i=i+3)
			{
				myrow=new TableRow();
				for (int j=0;j<3&&i+j<12&&i+j<myds.Tables[0].Rows.Count;j++)
				{
					mycell=new TableCell();
					mycell.Controls.Add(new LiteralControl("<TABLE  class='table-All' cellSpacing='0' cellPadding='0' width='166' height='80' 	border='0'>	<TR>		<TD align='center' valign='middle'>			<TABLE ' cellSpacing='0' ' cellPadding='0' height='80' width='165'	border='0' >				<TR>					<TD width='70' align=center valign=center><A href='Product.aspx?ProductId="+ myds.Tables[0].Rows[i+j]["RBProductId"] + "' target='_blank'><IMG  width=70 height='60'  border='0' src='" + myds.Tables[0].Rows[i+j]["RBProductPic"].ToString() + "' align='left'></a></TD>					<TD width='5'></TD>					<TD width='90'>						<TABLE id='Table1' cellSpacing='0'heigh='80px' cellPadding='0' width='100%' border='0'>							<TR>								<TD  heigh='20px'><IMG height='9' src='../images/ring01.gif' width='9'><A href='Product.aspx?ProductId=" + myds.Tables[0].Rows[i+j]["RBProductId"] + "' target='_blank'>" + myds.Tables[0].Rows[i+j]["RBProductName"].ToString() + "</A></TD>							</TR><tr><td heigh='1px'></td></tr>							<TR>								<TD heigh='60px'>市场价：<S>" + myds.Tables[0].Rows[i+j]["RBProductPrice"].ToString() + "</S>元<BR>									会员价：<FONT color='red'>" + myds.Tables[0].Rows[i+j]["RBProductUserPrice"].ToString() +"</FONT>元<BR>									VIP 价：<FONT color='red'>"+myds.Tables[0].Rows[i+j]["RBProductVipPrice"].ToString()+"</FONT>元								</TD>							</TR>						</TABLE>					</TD>				</TR>			</TABLE>		</TD>	</TR></TABLE>"));

					myrow.Cells.Add(mycell);
				}
				myN.Rows.Add(myrow);
			}
			myds.Clear();
		}


		/// <summary>
		/// 信息资讯
		/// </summary>
		protected void DataBase3()
		{
			// A fresh rbNews replaces the instance created with the field before both news
			// queries.
			myNews=new SeltaTo.ClassLib.rbNews();
			//Ann
			myds=myNews.SleByClassIdTop6(0);
			for (int i=0;i<myds.Tables[0].Rows.Count;i++)
			{
				myrow=new TableRow();
				mycell=new TableCell();
				// RBNewsTime is converted to DateTime and shown with the short date pattern "d" of
				// the current culture.
				mycell.Controls.Add(new LiteralControl("<TABLE ' cellSpacing='0' ' cellPadding='0'  width='100%'	border='0' >				<TR>					<TD width='70%' align=Left height=20 valign=center> · <A href='NewsContent.aspx?NewsId="+myds.Tables[0].Rows[i]["RBNewsId"] + "' target='_blank'>" +myds.Tables[0].Rows[i]["RBNewsTitle"].ToString() +"</a></TD>					<TD width='30%'align=right ><font color='#cccccc'>(" + System.Convert.ToDateTime(myds.Tables[0].Rows[i]["RBNewsTime"]).ToString("d") +")</FONT></TD>					</TD>				</TR>			</TABLE>"));

				myrow.Cells.Add(mycell);
				myDN.Rows.Add(myrow);
			}
			myds.Clear();

			//Article 
			myds=myNews.SleByClassIdTop6(1);
			for (int i=0;i<myds.Tables[0].Rows.Count;i++)
			{
				myrow=new TableRow();
				mycell=new TableCell();
                mycell.Style.Add("valign", "top");
				mycell.Controls.Add(new LiteralControl("<TABLE ' cellSpacing='0' ' cellPadding='0'  width='100%'	border='0' >				<TR>					<TD width='70%' align=Left height=20 valign=center> · <A href='NewsContent.aspx?NewsId="+myds.Tables[0].Rows[i]["RBNewsId"] + "' target='_blank'>" +myds.Tables[0].Rows[i]["RBNewsTitle"].ToString() +"</a></TD>					<TD width='30%'align=right ><font color='#cccccc'>(" + System.Convert.ToDateTime(myds.Tables[0].Rows[i]["RBNewsTime"]).ToString("d") +")</FONT></TD>					</TD>				</TR>			</TABLE>"));

				myrow.Cells.Add(mycell);
				myDZ.Rows.Add(myrow);
			}
			myds.Clear();
		}

		/// <summary>
		/// 会员中心
		/// </summary>
		protected void DataBase4()
		{
			// Each returned user becomes one row of myNU. The real name is HTML-encoded before
			// insertion, and RBUserLoginTime is shown as a short date.
			myds=myUser.SleTop20();
			for (int i=0;i<myds.Tables[0].Rows.Count;i++)
			{
				myrow=new TableRow();
				mycell=new TableCell();
				mycell.Controls.Add(new LiteralControl(" · <A href='#' >" +HttpUtility.HtmlEncode(myds.Tables[0].Rows[i]["RBUserRealName"].ToString()) +"</a>    <font color='#cccccc'>(" + System.Convert.ToDateTime(myds.Tables[0].Rows[i]["RBUserLoginTime"]).ToString("d") +")</FONT>"));

				myrow.Cells.Add(mycell);
				myNU.Rows.Add(myrow);
			}
			myds.Clear();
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
            this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Sends the browser to XX-Rb.aspx; Response.Redirect ends the current response.
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("XX-Rb.aspx");
        }

        private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			// Both fields are trimmed before the credential check, so leading or trailing spaces
			// are ignored.
			if (myUser.CheckUserLogin(myUserName.Value.Trim(),myUserPass.Value.Trim()))
			{
				// On success the user is loaded by the trimmed name. The id, name and rbUserIsView
				// flag are kept in session for later pages.
				myUser.Init(myUserName.Value.Trim());
				Session["UserId"]=myUser.rbUserId;
				Session["UserName"]=myUser.rbUserName;
				Session["UserIsView"]=myUser.rbUserIsView;
				// Every path through this handler, successful login or not, redirects to
				// User.aspx.
				if(myUser.rbUserIsView==0)
					Response.Redirect("User.aspx");
				else
					Response.Redirect("User.aspx");
			}
			else
				Response.Redirect("User.aspx");
			DataBase();
			this.Page.DataBind();
        }

  }
}

/*
 * Builds the link-exchange page on the first request. After setting the home link from
 * Include/Config.xml, DataBase1 adds one table row with an invitation text built from the shop's
 * URL, name, email and phone. It then adds a second row holding an HTML table of every record from
 * myFriend.SleAll. Each record's logo and title both link to its URL in a new window.
 */
namespace SeltaTo
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class Friend : System.Web.UI.Page
	{
		protected ClassLib.rbShopConfig myShopConfig;
		protected System.Web.UI.WebControls.HyperLink myhome;
		protected ClassLib.rbFriend myFriend= new ClassLib.rbFriend();
		protected DataSet myds=new DataSet();
		/// <summary>
		/// myrow and mycell are reused scratch fields. DataBase1 gives each row fresh instances
		/// before filling it.
		/// </summary>
		private System.Web.UI.WebControls.TableRow myrow;
		private System.Web.UI.WebControls.TableCell mycell;
		protected System.Web.UI.WebControls.Table myInfo;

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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码			
			if(!Page.IsPostBack)
			{
				string pMypath=Server.MapPath("Include/Config.xml");
				myShopConfig=new ClassLib.rbShopConfig(pMypath);
				myhome.Text=myShopConfig.rbShopName.ToString();
				myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();
				DataBase1();
				this.Page.DataBind();
			}
		}

		protected void DataBase1()
		{
			//文本
			myrow=new TableRow();
			mycell=new TableCell();
			mycell.Controls.Add(new LiteralControl("欢迎与本站建立友情链接，我们的网址："+"<B><A href='"+myShopConfig.rbShopUrl+"'>"+myShopConfig.rbShopUrl+"</A></B>，站点名称：<FONT color='#0000ff'>"+myShopConfig.rbShopName+"</FONT>&nbsp;我们同时也将您的站点加入我们的友情链接。E-mail：<A style='COLOR: #0000ff' href='mailto:"+myShopConfig.rbShopEmail+"'>"+myShopConfig.rbShopEmail+"</A> &nbsp;联系电话：<FONT face='ARIAL' color='#000080'>"+myShopConfig.rbShopTell+"</FONT><FONT color='#0000ff'>&nbsp;&nbsp; <br>请在选择我们的LOGO</FONT><br><img src='images/logo1.gif'><br><br><br>"));
			myrow.Cells.Add(mycell);
			myInfo.Rows.Add(myrow);
			//内容
			myds=myFriend.SleAll();
			myrow=new TableRow();
			mycell=new TableCell();
			mycell.Controls.Add(new LiteralControl("<table width='100%' >"));
			// Records are laid out four per row. i jumps by 4 and the inner loop stops at 4 cells
			// or at the last record, so 10 records give rows of 4, 4 and 2 cells.
			for(int i=0;i<myds.Tables[0].Rows.Count;i+=4)
			{
				mycell.Controls.Add(new LiteralControl("<tr>"));
				int j;
				for(j=0;j<4&&i+j<myds.Tables[0].Rows.Count;j++)
				{
					// Field values are concatenated into the markup as they are, without HTML
					// encoding.
					mycell.Controls.Add(new LiteralControl("<td align='center' width='25%' ><div><A class='myLinkBlack'  href='"+(myds.Tables[0].Rows[j+i]["RBFriendUrl"]).ToString()+"'"+"target='_blank' ><img src='"+(myds.Tables[0].Rows[i+j]["RBFriendLogo"]).ToString()+"' border=0></a> <br> <A class='myLinkBlack'  href='"+(myds.Tables[0].Rows[i+j]["RBFriendUrl"]).ToString()+"'"+"target='_blank' >"+(myds.Tables[0].Rows[i+j]["RBFriendTitle"]).ToString()+"</a></div></td> "));
				}
				mycell.Controls.Add(new LiteralControl("</tr>"));
			}
			mycell.Controls.Add(new LiteralControl("</table>"));
			myrow.Cells.Add(mycell);
			myInfo.Rows.Add(myrow);
			// The DataSet's tables are emptied once the values have been copied into the literal
			// markup strings.
			myds.Clear();
		}


	}
}

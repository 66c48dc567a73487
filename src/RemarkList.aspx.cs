/*
 * Shows the remarks stored for one product, identified by the ProductId query value, as one nested
 * table per remark in myInfo. DataBase fetches them through rbRemark.SleByPId. It then either adds
 * a single message row when there are none, or clears the table and adds one row per remark.
 * Page_Load calls DataBind afterwards.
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
	///		RemarkList 的摘要说明。
	/// </summary>
	public class RemarkList : System.Web.UI.Page
	{
		protected SeltaTo.ClassLib.rbRemark myRemark=new SeltaTo.ClassLib.rbRemark();
		protected System.Web.UI.WebControls.Table myInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.DataBase();
			this.DataBind();
		}
		protected void DataBase()
		{
			//获取产品评论
			DataSet myds=new DataSet();
			// ProductId is required and must be numeric, because a missing key makes ToString
			// throw and non-numeric text fails in Convert.ToInt32.
			myds=myRemark.SleByPId(Convert.ToInt32(Request.QueryString["ProductId"].ToString()));
			//判断有没有参数指定的内容
			if( myds.Tables[0].Rows.Count==0)
			{
				//没有相关记录
				TableRow myrow=new TableRow();
				TableCell mycell=new TableCell();
				mycell.Text="没有相关记录";
				myrow.Cells.Add(mycell);
				this.myInfo.Rows.Add(myrow);
			}
			else
			{
				//清除记录
				this.myInfo.Rows.Clear();
				for(int i=0;i<myds.Tables[0].Rows.Count;i++)
				{
					TableRow myrow=new TableRow();
					TableCell mycell=new TableCell();
					mycell.Height=25;
					mycell.Style.Add("valign","middle");
					// Name, time, title and body are HTML-encoded before being placed in the
					// markup, so remark text is displayed literally rather than read as tags.
					mycell.Controls.Add(new LiteralControl("<TABLE id='Table1'class='table-all'  align='center' cellSpacing='0'heigh='130px' cellPadding='0' width='90%' border='0'>"+
						"							<TR>"+
						"								<TD width='10%' heigh='30px'><b>姓 名</b></TD>"+
						"								<TD width='40%' align='left'>"+HttpUtility.HtmlEncode(myds.Tables[0].Rows[i]["RBRemarkName"].ToString())+"</TD>"+
						"                               <TD width='10%' heigh='30px'><b>时间</b></TD>"+
						"								<TD width='40%' align='left' ><font color='#ff0000'>"+HttpUtility.HtmlEncode(myds.Tables[0].Rows[i]["RBRemarkTime"].ToString())+"</font></TD>"+
						"							</TR>"+
						"							<TR>"+
						"								<TD heigh='20px' valign='top'><b>标 题</b></TD>"+
						"								<TD colSpan='3' align='left' valign='top'><font color='#666666'>"+HttpUtility.HtmlEncode(myds.Tables[0].Rows[i]["RBRemarkTitle"].ToString())+"</font></TD>"+
						"							</TR>"+
						"							<TR>"+
						"								<TD heigh='20px' valign='top'><b>内 容</b></TD>"+
						"								<TD colSpan='3' align='left' heigh='6px'><font color='#666666'>"+HttpUtility.HtmlEncode(myds.Tables[0].Rows[i]["RBRemarkInfo"].ToString())+"</font></TD>"+
						"							</TR>"+
						"						</TABLE>"));
					myrow.Cells.Add(mycell);
					myInfo.Rows.Add(myrow);
				}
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

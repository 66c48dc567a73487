/*
 * Fills the DataGrid myGrid from the DataSet returned by rbProduct.SleTop20, binding its first
 * table's default view. This happens on the first request only, and postbacks do not rebind the
 * grid here.
 */
namespace SeltaTo
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		ProductLeft 的摘要说明。
	/// </summary>
	public class ProductLeft : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataGrid myGrid;
		protected SeltaTo.ClassLib.rbProduct myProduct1=new SeltaTo.ClassLib.rbProduct();
		protected System.Web.UI.WebControls.Image Image3;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				DataSet myds=new DataSet();
				// The empty DataSet created on the line above is replaced by this result.
				myds=myProduct1.SleTop20();
				myGrid.DataSource=myds.Tables[0].DefaultView;
				myGrid.DataBind();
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

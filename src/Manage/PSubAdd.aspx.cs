/*
 * Collects a title, a rich-text body and a name, and stores them as a news item through rbNews.Add
 * together with the current time. Button1 saves the item and reports the result with a script
 * alert. Button2 only clears the three inputs. Nothing is loaded when the page loads.
 */
namespace SeltaTo.Manage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;

	/// <summary>
	///		PSubAdd 的摘要说明。
	/// </summary>
	public class PSubAdd : System.Web.UI.Page
	{
		#region 实例

		protected SeltaTo.ClassLib.rbNews myNews=new rbNews();

		#endregion

		protected System.Web.UI.WebControls.TextBox myNewsTitle;
		protected System.Web.UI.WebControls.TextBox myNewsName;
		protected FreeTextBoxControls.FreeTextBox myNewsInfo;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button2_Click(object sender, System.EventArgs e)
		{
			myNewsInfo.Text="";
			myNewsTitle.Text="";
			myNewsName.Text="";
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Values go over in this fixed order: the constant 1, title, body, name, time. Moving
			// one changes which value sits at each position.
			System.Collections.ArrayList al=new System.Collections.ArrayList();

			al.Add(1);
			al.Add(myNewsTitle.Text.Trim());
			al.Add(myNewsInfo.Text.Trim());
			al.Add(myNewsName.Text.Trim());
			al.Add(System.DateTime.Now);

			// 0 means success here; any other result is reported as a failure.
			if(myNews.Add(al)==0)
			{
				Response.Write("<script>alert('操作成功！')</script>");
			}
			else
			{
				Response.Write("<script>alert('操作失败！')</script>");
			}
		}

	}
}

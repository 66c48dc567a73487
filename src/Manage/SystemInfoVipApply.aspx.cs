/*
 * Edits one text block kept in Include/Info.xml. The first request loads rbVipApply into the
 * FreeTextBox editor. Button2 only empties the editor. Button1 copies the editor text into
 * mySystemInfo.rbVipApply and writes it back with SetVipApply.
 */
namespace SeltaTo.Manage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class SystemInfoVipApply : System.Web.UI.Page
	{
		protected ClassLib.Info mySystemInfo = new ClassLib.Info();
		protected FreeTextBoxControls.FreeTextBox myInfo;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;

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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
				DataBase();
		}

		private void DataBase()
		{
			// The path climbs one folder because this page sits under Manage, while Info.xml is
			// resolved from the site-level Include folder.
			string pMydir1=Server.MapPath("../Include/Info.xml");
			mySystemInfo.GetVipApply(pMydir1);
			myInfo.Text=mySystemInfo.rbVipApply;

		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			myInfo.Text="";
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string pMydir1=Server.MapPath("../Include/Info.xml");
			mySystemInfo.rbVipApply=myInfo.Text.ToString();
			if(mySystemInfo.SetVipApply(pMydir1)==0)
			{
				// Reloading after a successful write shows what the file now holds.
				DataBase();
				Response.Write("<script>alert('操作成功！')</script>");
			}
			else
				Response.Write("<script>alert('操作失败！')</script>");
		}
	}
}

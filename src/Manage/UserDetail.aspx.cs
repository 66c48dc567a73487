/*
 * Shows and changes one user's record, chosen by the UserId query-string value. DataBase loads the
 * user with myUser.Init, shows the SleFCount and SleMCount results in two literals, and shows
 * exactly one button of each pair based on rbUserIsView and rbUserIsVip. Each action button builds
 * a two-item list of user id and new value, calls one myUser update method, and alerts success
 * when it returns 0. It then reruns DataBase so the visible buttons follow the stored state.
 */
namespace SeltaTo.Manage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class UserDetail : System.Web.UI.Page
	{
		protected ClassLib.rbUser myUser= new ClassLib.rbUser();
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Literal muN;
		protected System.Web.UI.WebControls.Literal myM;
		protected System.Web.UI.WebControls.Button zhuxiao;
		protected System.Web.UI.WebControls.Button jihuo;
		protected System.Web.UI.WebControls.Button vip;
		protected System.Web.UI.WebControls.Button novip;
		protected System.Web.UI.WebControls.TextBox Cent;
		protected System.Web.UI.WebControls.TextBox Money1;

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
			this.zhuxiao.Click += new System.EventHandler(this.zhuxiao_Click);
			this.jihuo.Click += new System.EventHandler(this.jihuo_Click);
			this.vip.Click += new System.EventHandler(this.vip_Click);
			this.novip.Click += new System.EventHandler(this.novip_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
			{
				DataBase();
				this.Page.DataBind();
			}
		}

		protected void DataBase()
		{
			// UserId is parsed here and again in every handler. A missing value makes ToString
			// throw, and a non-numeric one makes Convert.ToInt32 throw a FormatException.
			myUser.Init(Convert.ToInt32(Request.QueryString["UserId"].ToString()));
			muN.Text=myUser.SleFCount(Convert.ToInt32(Request.QueryString["UserId"].ToString())).ToString();
			myM.Text=myUser.SleMCount(Convert.ToInt32(Request.QueryString["UserId"].ToString())).ToString();
			// Only a value of exactly 1 counts as set. Any other value, such as 0, shows jihuo
			// instead of zhuxiao.
			if(myUser.rbUserIsView==1)
			{
				zhuxiao.Enabled=true;
				zhuxiao.Visible=true;
				jihuo.Enabled=false;
				jihuo.Visible=false;
			}
			else
			{
				zhuxiao.Enabled=false;
				zhuxiao.Visible=false;
				jihuo.Enabled=true;
				jihuo.Visible=true;
			}
			// The same rule applies to the VIP flag: 1 shows novip and anything else shows vip, so
			// only one of the pair is visible at a time.
			if(myUser.rbUserIsVip==1)
			{
				vip.Enabled=false;
				vip.Visible=false;
				novip.Enabled=true;
				novip.Visible=true;
			}
			else
			{
				vip.Enabled=true;
				vip.Visible=true;
				novip.Enabled=false;
				novip.Visible=false;
			}

		}


		private void zhuxiao_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList pList=new System.Collections.ArrayList();
			pList.Add(Convert.ToInt32(Request.QueryString["UserId"].ToString()));
			// zhuxiao passes 0 to UserUpView, and jihuo passes 1 for the opposite state.
			pList.Add(0);
			if(myUser.UserUpView(pList)==0)
				Response.Write("<script>alert('操作成功！')</script>");
			else
				Response.Write("<script>alert('操作失败！')</script>");
			// DataBase and DataBind run whether or not the update succeeded, so the buttons always
			// reflect what Init reads back.
			DataBase();
			this.Page.DataBind();
		}

		private void jihuo_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList pList=new System.Collections.ArrayList();
			pList.Add(Convert.ToInt32(Request.QueryString["UserId"].ToString()));
			pList.Add(1);
			if(myUser.UserUpView(pList)==0)
				Response.Write("<script>alert('操作成功！')</script>");
			else
				Response.Write("<script>alert('操作失败！')</script>");
			DataBase();
			this.Page.DataBind();
		}

		private void vip_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList pList=new System.Collections.ArrayList();
			pList.Add(Convert.ToInt32(Request.QueryString["UserId"].ToString()));
			// vip sends 1 to UserUpVip and novip sends 0.
			pList.Add(1);
			if(myUser.UserUpVip(pList)==0)
				Response.Write("<script>alert('操作成功！')</script>");
			else
				Response.Write("<script>alert('操作失败！')</script>");
			DataBase();
			this.Page.DataBind();
		}

		private void novip_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList pList=new System.Collections.ArrayList();
			pList.Add(Convert.ToInt32(Request.QueryString["UserId"].ToString()));
			pList.Add(0);
			if(myUser.UserUpVip(pList)==0)
				Response.Write("<script>alert('操作成功！')</script>");
			else
				Response.Write("<script>alert('操作失败！')</script>");
			DataBase();
			this.Page.DataBind();
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList pList=new System.Collections.ArrayList();
			pList.Add(Convert.ToInt32(Request.QueryString["UserId"].ToString()));
			// The amount is parsed before any update, so empty or non-numeric text in Money1
			// throws a FormatException and UserUpRb is never called.
			pList.Add(Convert.ToInt32(Money1.Text.Trim().ToString()));
			if(myUser.UserUpRb(pList)==0)
				Response.Write("<script>alert('操作成功！')</script>");
			else
				Response.Write("<script>alert('操作失败！')</script>");
			DataBase();
			this.Page.DataBind();
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			System.Collections.ArrayList pList=new System.Collections.ArrayList();
			pList.Add(Convert.ToInt32(Request.QueryString["UserId"].ToString()));
			// Cent is parsed the same way before UserUpCent is called.
			pList.Add(Convert.ToInt32(Cent.Text.Trim().ToString()));
			if(myUser.UserUpCent(pList)==0)
				Response.Write("<script>alert('操作成功！')</script>");
			else
				Response.Write("<script>alert('操作失败！')</script>");
			DataBase();
			this.Page.DataBind();
		}
	}
}

/*
 * Shows one help topic for the shop. On the first request it reads the shop name and home link
 * from Include/Config.xml. It then uses the Help query value to pick a section of Include/Info.xml
 * and puts that section's text into a single-cell row of the myInfo table. Each topic pairs a
 * heading set on myName with a Get call on mySystemInfo, and that call must run before the
 * matching rb property is read.
 */
using System;
using System.Web;
using System.Web.UI;

using System.Web.UI.WebControls;

namespace SeltaTo
{
	/// <summary>
	/// Help 的摘要说明。
	/// </summary>
	public class Help : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.HyperLink myhome;
        protected System.Web.UI.WebControls.Table myInfo;
        protected SeltaTo.ClassLib.rbShopConfig myShopConfig;
        protected System.Web.UI.WebControls.Label myName;
		/// <summary>
		/// Created with the page, so each request gets its own instance. Its rb properties stay
		/// empty until the matching Get method has loaded them from the given path.
		/// </summary>
		protected SeltaTo.ClassLib.Info mySystemInfo=new SeltaTo.ClassLib.Info();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// All work runs on the first request only, so rows added to myInfo here are not
			// rebuilt on postbacks.
			if(!this.Page.IsPostBack)
			{
				string s=Server.MapPath("Include/Config.xml");
				myShopConfig=new SeltaTo.ClassLib.rbShopConfig(s);
				myhome.Text=myShopConfig.rbShopName.ToString();
				myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();
				string s1=Server.MapPath("Include/Info.xml");
				TableRow myRow=new TableRow();
				TableCell myCell=new TableCell();
                // Appending an empty string turns a missing Help parameter into an empty string,
                // which matches no case.
                string strHelp = Request.QueryString["Help"] + "";
                // Matching is exact and case-sensitive: ?Help=pay shows the pay section, while
                // ?Help=Pay falls to the default.
                switch ( strHelp )
                {
                    case "flow":
                        myName.Text = "购物流程";
                        mySystemInfo.GetFlow(s1);
                        myCell.Text = mySystemInfo.rbFlow;
                        break;
                    case "send":
                        myName.Text = "送货方式";
                        mySystemInfo.GetSend(s1);
                        myCell.Text = mySystemInfo.rbSend;
                        break;
                    case "pay":
                        myName.Text = "支付手段";
                        mySystemInfo.GetPay(s1);
                        myCell.Text = mySystemInfo.rbPay;
                        break;
                    case "trade":
                        myName.Text = "交易说明";
                        mySystemInfo.GetTrade(s1);
                        myCell.Text = mySystemInfo.rbTrade;
                        break;
                    case "cent":
                        myName.Text = "积分奖励";
                        mySystemInfo.GetCent(s1);
                        myCell.Text = mySystemInfo.rbCent;
                        break;
                    case "vip":
                        myName.Text = "VIP特惠";
                        mySystemInfo.GetVip(s1);
                        myCell.Text = mySystemInfo.rbVip;
                        break;
                    case "safety":
                        myName.Text = "安全常识";
                        mySystemInfo.GetSafety(s1);
                        myCell.Text = mySystemInfo.rbSafety;
                        break;
                    case "serve":
                        myName.Text = "售后服务";
                        mySystemInfo.GetServe(s1);
                        myCell.Text = mySystemInfo.rbServe;
                        break;
                    case "law":
                        myName.Text = "法律声明";
                        mySystemInfo.GetLaw(s1);
                        myCell.Text = mySystemInfo.rbLaw;
                        break;
                    case "problem":
                        myName.Text = "常见问题";
                        mySystemInfo.GetProblem(s1);
                        myCell.Text = mySystemInfo.rbProblem;
                        break;
                    // An unknown or missing topic leaves myName unchanged, and the row still gets
                    // added with an empty cell.
                    default:
                        break;
                }
				myRow.Cells.Add(myCell);
				myInfo.Rows.Add(myRow);
				// Binding runs only after the config is loaded and the row is in the table.
				this.Page.DataBind();
			}
		}

		#region Web窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//

			InitializeComponent();
			// InitializeComponent runs before the base init, so Page_Load is attached before the
			// Load event fires.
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

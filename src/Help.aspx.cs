using System;
using System.Collections;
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
		protected SeltaTo.ClassLib.Info mySystemInfo=new SeltaTo.ClassLib.Info();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            //从墙外的求求变量修改成字典匹配方式
            if ( _Help_Appliation.m_StrIndex == null )
            {
                Hashtable hashHelp = new Hashtable(20, 0.5f);
                hashHelp.Add("flow",   0);
                hashHelp.Add("send",   1);
                hashHelp.Add("pay",    2);
                hashHelp.Add("trade",  3);
                hashHelp.Add("cent",   4);
                hashHelp.Add("vip",    5);
                hashHelp.Add("safety", 6);
                hashHelp.Add("serve",  7);
                hashHelp.Add("law",    8);
                hashHelp.Add("problem", 9);
                _Help_Appliation.m_StrIndex = hashHelp;
            }
 

			if(!this.Page.IsPostBack)
			{
				string s=Server.MapPath("Include/Config.xml");
				myShopConfig=new SeltaTo.ClassLib.rbShopConfig(s);
				myhome.Text=myShopConfig.rbShopName.ToString();
				myhome.NavigateUrl=myShopConfig.rbShopUrl.ToString();
				string s1=Server.MapPath("Include/Info.xml");
				TableRow myRow=new TableRow();
				TableCell myCell=new TableCell();
                string strHelp = Request.QueryString["Help"] + "";
                object helpIndex = _Help_Appliation.m_StrIndex[ strHelp ];
                if ( helpIndex != null )
                {
                    switch ( (int)helpIndex )
                    {
                        case 0:
                            myName.Text = "购物流程";
                            mySystemInfo.GetFlow(s1);
                            myCell.Text = mySystemInfo.rbFlow; ;
                            break;
                        case 1:
                            myName.Text = "送货方式";
                            mySystemInfo.GetSend(s1);
                            myCell.Text = mySystemInfo.rbSend;
                            break;
                        case 2:
                            myName.Text = "支付手段";
                            mySystemInfo.GetPay(s1);
                            myCell.Text = mySystemInfo.rbPay;
                            break;
                        case 3:
                            myName.Text = "交易说明";
                            mySystemInfo.GetTrade(s1);
                            myCell.Text = mySystemInfo.rbTrade;
                            break;
                        case 4:
                            myName.Text = "积分奖励";
                            mySystemInfo.GetCent(s1);
                            myCell.Text = mySystemInfo.rbCent;
                            break;
                        case 5:
                            myName.Text = "VIP特惠";
                            mySystemInfo.GetVip(s1);
                            myCell.Text = mySystemInfo.rbVip;
                            break;
                        case 6:
                            myName.Text = "安全常识";
                            mySystemInfo.GetSafety(s1);
                            myCell.Text = mySystemInfo.rbSafety;
                            break;
                        case 7:
                            myName.Text = "售后服务";
                            mySystemInfo.GetServe(s1);
                            myCell.Text = mySystemInfo.rbServe;
                            break;
                        case 8:
                            myName.Text = "法律声明";
                            mySystemInfo.GetLaw(s1);
                            myCell.Text = mySystemInfo.rbLaw;
                            break;
                        case 9:
                            myName.Text = "常见问题";
                            mySystemInfo.GetProblem(s1);
                            myCell.Text = mySystemInfo.rbProblem;
                            break;
                        default:
                            break;
                    }
                }
				myRow.Cells.Add(myCell);
				myInfo.Rows.Add(myRow);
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

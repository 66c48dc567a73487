/*
 * Loads named text sections of the shop from an XML file and keeps them in private fields, shown
 * through read-only properties. Each Get method reads one column from the first row of the file's
 * "Info" table, so a property stays null until its Get method has run. Only the VIP application
 * text can be changed: set rbVipApply, then call SetVipApply to write it back into the same file.
 */
using System.Data;

///商城系统信息(Include/Info.xml)
namespace SeltaTo.ClassLib
{
	/// <summary>
	/// Info 商城信息文本的读写。
	/// </summary>
	public class Info
	{
		/// <summary>
		/// Each field holds the text of one section and is filled only by its matching Get method.
		/// </summary>
		private string About;
		private string Contact;
		private string Flow;
		private string Send;
		private string Pay;
		private string Trade;
		private string Cent;
		private string Vip;
		private string Safety;
		private string Serve;
		private string Law;
		private string Problem;
		private string UserInfo;
		private string VipApply;
		/// <summary>
		/// 关于我们
		/// </summary>
		public string rbAbout
		{
			get{return About;}
		}
		/// <summary>
		/// 联系我们
		/// </summary>
		public string rbContact
		{
			get{return Contact;}
		}
		/// <summary>
		/// 购物流程
		/// </summary>
		public string rbFlow
		{
			get{return Flow;}
		}
		/// <summary>
		/// 送货方式
		/// </summary>
		public string rbSend
		{
			get{return Send;}
		}
		/// <summary>
		/// 付款方式
		/// </summary>
		public string rbPay
		{
			get{return Pay;}
		}
		/// <summary>
		/// 交易条款
		/// </summary>
		public string rbTrade
		{
			get{return Trade;}
		}
		/// <summary>
		/// 积分说明
		/// </summary>
		public string rbCent
		{
			get{return Cent;}
		}
		/// <summary>
		/// VIP会员
		/// </summary>
		public string rbVip
		{
			get{return Vip;}
		}
		/// <summary>
		/// 安全保障
		/// </summary>
		public string rbSafety
		{
			get{return Safety;}
		}
		/// <summary>
		/// 售后服务
		/// </summary>
		public string rbServe
		{
			get{return Serve;}
		}
		/// <summary>
		/// 法律声明
		/// </summary>
		public string rbLaw
		{
			get{return Law;}
		}
		/// <summary>
		/// 常见问题
		/// </summary>
		public string rbProblem
		{
			get{return Problem;}
		}
		/// <summary>
		/// 会员注册条款
		/// </summary>
		public string rbUserInfo
		{
			get{return UserInfo;}
		}
		/// <summary>
		/// VIP申请说明
		/// </summary>
		public string rbVipApply
		{
			get{return VipApply;}
			// This is the only setter, so VIP application text is the only section that
			// SetVipApply can save.
			set{VipApply=value;}
		}
		public Info()
		{
		}

		//读出信息文件中的一项
		private string Read(string file,string name)
		{
			// Every call parses the whole file again. It returns column name of row 0 of table
			// "Info". A missing file, table, row or column throws to the caller, and a null cell
			// becomes an empty string.
			DataSet myInfo=new DataSet();
			myInfo.ReadXml(file);
			string str=myInfo.Tables["Info"].Rows[0][name].ToString();
			myInfo.Dispose();
			return str;
		}

		//关于我们
		public void GetAbout(string file)
		{
			About=Read(file,"About");
		}

		//联系我们
		public void GetContact(string file)
		{
			Contact=Read(file,"Contact");
		}

		//购物流程
		public void GetFlow(string file)
		{
			Flow=Read(file,"Flow");
		}

		//送货方式
		public void GetSend(string file)
		{
			Send=Read(file,"Send");
		}

		//付款方式
		public void GetPay(string file)
		{
			Pay=Read(file,"Pay");
		}

		//交易条款
		public void GetTrade(string file)
		{
			Trade=Read(file,"Trade");
		}

		//积分说明
		public void GetCent(string file)
		{
			Cent=Read(file,"Cent");
		}

		//VIP会员
		public void GetVip(string file)
		{
			Vip=Read(file,"Vip");
		}

		//安全保障
		public void GetSafety(string file)
		{
			Safety=Read(file,"Safety");
		}

		//售后服务
		public void GetServe(string file)
		{
			Serve=Read(file,"Serve");
		}

		//法律声明
		public void GetLaw(string file)
		{
			Law=Read(file,"Law");
		}

		//常见问题
		public void GetProblem(string file)
		{
			Problem=Read(file,"Problem");
		}

		//会员注册条款
		public void GetUserInfo(string file)
		{
			UserInfo=Read(file,"UserInfo");
		}

		//VIP申请说明
		public void GetVipApply(string file)
		{
			// This overwrites any text put into rbVipApply that has not been saved yet.
			VipApply=Read(file,"VipApply");
		}

		/// <summary>
		/// VIP申请说明写回信息文件，成功返回0
		/// </summary>
		public int SetVipApply(string file)
		{
			try
			{
				// The whole file is loaded, one cell is changed and the whole file is written
				// back, so the other sections keep their text.
				DataSet myInfo=new DataSet();
				myInfo.ReadXml(file);
				myInfo.Tables["Info"].Rows[0]["VipApply"]=VipApply;
				myInfo.WriteXml(file);
				myInfo.Dispose();
				return 0;
			}
			catch
			{
				// Any failure while reading, finding the table or writing gives 1 instead of an
				// exception.
				return 1;
			}
		}
	}
}

/*
 * Holds the shop's basic settings, read from row 0 of a Config table in an XML file loaded into a
 * DataSet. The constructor copies all twelve values once, and the properties change them only in
 * memory. ConfigUp reloads a file, overwrites the same twelve cells with the current property
 * values, and writes the whole DataSet back. Any other tables or columns read from that file are
 * written out with it.
 */
using System.Data;

///商城系统基本配置
namespace SeltaTo.ClassLib
{
	/// <summary>
	/// rbShopConfig 的摘要说明。
	/// </summary>
	public class rbShopConfig
	{
		/// <summary>
		/// Backing fields, one per Shop_ column; none is null after the constructor, because
		/// DBNull.ToString() gives an empty string.
		/// </summary>
		private string ShopName;
		private string ShopUrl;
		private string ShopEmail;
		private string ShopTitle;
		private string ShopKey;
		private string ShopDescribe;
		private string ShopAddress;
		private string ShopMail;
		private string ShopTell;
		private string ShopLogo;
		private string ShopBanner;
		private string ShopQQ;
		/// <summary>
		/// 商场名称
		/// </summary>
		public string rbShopName
		{
			get
			{
				return ShopName;
			}
			set
			{
				ShopName=value;
			}
		}

		/// <summary>
		/// 商场网址
		/// </summary>
		public string rbShopUrl
		{
			get
			{
				return ShopUrl;
			}
			set
			{
				ShopUrl=value;
			}
		}


		/// <summary>
		/// 商场E_mail
		/// </summary>
		public string rbShopEmail
		{
			get
			{
				return ShopEmail;
			}
			set
			{
				ShopEmail=value;
			}
		}


		/// <summary>
		/// 商场标题
		/// </summary>
		public string rbShopTitle
		{
			get
			{
				return ShopTitle;
			}
			set
			{
				ShopTitle=value;
			}
		}


		/// <summary>
		/// 关键词
		/// </summary>
		public string rbShopKey
		{
			get
			{
				return ShopKey;
			}
			set
			{
				ShopKey=value;
			}
		}

		/// <summary>
		/// 商城简介
		/// </summary>
		public string rbShopDescribe
		{
			get
			{
				return ShopDescribe;
			}
			set
			{
				ShopDescribe=value;
			}
		}

		/// <summary>
		/// 商城地址
		/// </summary>
		public string rbShopAddress
		{
			get
			{
				return ShopAddress;
			}
			set
			{
				ShopAddress=value;
			}
		}

		/// <summary>
		/// 商城邮编
		/// </summary>
		public string rbShopMail
		{
			get
			{
				return ShopMail;
			}
			set
			{
				ShopMail=value;
			}
		}


		/// <summary>
		/// 电话
		/// </summary>
		public string rbShopTell
		{
			get
			{
				return ShopTell;
			}
			set
			{
				ShopTell=value;
			}
		}


		/// <summary>
		/// 商城Logo
		/// </summary>
		public string rbShopLogo
		{
			get
			{
				return ShopLogo;
			}
			set
			{
				ShopLogo=value;
			}
		}


		/// <summary>
		/// 商城Banner
		/// </summary>
		public string rbShopBaneer
		{
			get
			{
				return ShopBanner;
			}
			set
			{
				ShopBanner=value;
			}
		}


		/// <summary>
		/// 商城QQ
		/// </summary>
		public string rbShopQQ
		{
			get{
				return ShopQQ;
			}
			set
			{
				ShopQQ=value;
			}
		}


		/// <summary>
		/// 商城配置文件读写(仅读)；
		/// </summary>
		/// <param name="file">配置文件地址</param>
		public rbShopConfig(string file)
		{
			// The file must contain a Config table with at least one row and all twelve Shop_
			// columns. A missing table ends in NullReferenceException, a missing column in
			// ArgumentException, and an empty table in IndexOutOfRangeException.
			DataSet myConfig=new DataSet();
			myConfig.ReadXml(file);
			ShopName=myConfig.Tables["Config"].Rows[0]["Shop_Name"].ToString();
			ShopUrl=myConfig.Tables["Config"].Rows[0]["Shop_Url"].ToString();
			ShopEmail=myConfig.Tables["Config"].Rows[0]["Shop_Email"].ToString();
			ShopTitle=myConfig.Tables["Config"].Rows[0]["Shop_Title"].ToString();
			ShopKey=myConfig.Tables["Config"].Rows[0]["Shop_Key"].ToString();
			ShopDescribe=myConfig.Tables["Config"].Rows[0]["Shop_Describe"].ToString();
			ShopAddress=myConfig.Tables["Config"].Rows[0]["Shop_Address"].ToString();
			ShopMail=myConfig.Tables["Config"].Rows[0]["Shop_Mail"].ToString();
			ShopTell=myConfig.Tables["Config"].Rows[0]["Shop_Tell"].ToString();
			ShopLogo=myConfig.Tables["Config"].Rows[0]["Shop_Logo"].ToString();
			ShopBanner=myConfig.Tables["Config"].Rows[0]["Shop_Banner"].ToString();
			ShopQQ=myConfig.Tables["Config"].Rows[0]["Shop_QQ"].ToString();
			// The fields hold copied strings, so disposing the DataSet here leaves them intact.
			myConfig.Dispose();
		}

		/// <summary>
		/// 商城配置文件更新
		/// </summary>
		/// <param name="file">配置文件地址</param>
		public void ConfigUp(string file)
		{
			// Reads the file again instead of reusing the constructor's DataSet, which was
			// disposed; the path can differ from the one the constructor read.
			DataSet myConfigUp=new DataSet();
			myConfigUp.ReadXml(file);
			// Row 0 must exist with every column, as in the constructor; properties changed since
			// construction are what get stored.
			myConfigUp.Tables["Config"].Rows[0]["Shop_Name"]=rbShopName;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Url"]=rbShopUrl;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Email"]=rbShopEmail;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Title"]=rbShopTitle;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Key"]=rbShopKey;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Describe"]=rbShopDescribe;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Address"]=rbShopAddress;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Mail"]=rbShopMail;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Tell"]=rbShopTell;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Logo"]=rbShopLogo;
			myConfigUp.Tables["Config"].Rows[0]["Shop_Banner"]=rbShopBaneer;
			myConfigUp.Tables["Config"].Rows[0]["Shop_QQ"]=rbShopQQ;
			// WriteXml replaces the file's contents; an exception on any earlier line leaves the
			// file unwritten.
			myConfigUp.WriteXml(file);
			myConfigUp.Dispose();


		}
	}
}

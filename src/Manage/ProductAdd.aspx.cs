/*
 * Lets an administrator browse the shop's category tree and add a product to the category reached.
 * The category id travels in the ClassId query value. Database turns it into a breadcrumb of links
 * above a table of child categories, five to a row, each linking back to this page with its own
 * id. Button1_Click checks that a category is chosen and that a small and a large picture were
 * uploaded with an allowed extension. It then saves both pictures under time-based names in the
 * ProductPic folder and passes the product fields to rbProduct.Add. Database runs again after a
 * save because rows of a Table built in code are not kept across postbacks.
 */
namespace SeltaTo.Manage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SeltaTo.ClassLib;
	/// <summary>
	///		ProductAdd 的摘要说明。
	/// </summary>
	public class ProductAdd : System.Web.UI.Page
	{
		#region 实例

		protected SeltaTo.ClassLib.rbShopClass myShopClass=new rbShopClass();
		protected SeltaTo.ClassLib.rbProduct myProduct=new rbProduct();

		#endregion

		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox myName;
		protected System.Web.UI.WebControls.TextBox myCards;
		protected System.Web.UI.WebControls.TextBox myUnit;
		protected System.Web.UI.WebControls.TextBox myPrice;
		protected System.Web.UI.WebControls.TextBox myUserPrice;
		protected System.Web.UI.WebControls.TextBox myVipPrice;
		protected System.Web.UI.WebControls.TextBox myStack;
		protected System.Web.UI.WebControls.TextBox mySell;
		protected FreeTextBoxControls.FreeTextBox myInfo;

		protected System.Web.UI.HtmlControls.HtmlInputFile Pic;
		protected System.Web.UI.HtmlControls.HtmlInputFile BigPic;
		protected System.Web.UI.WebControls.CheckBox myIsNew;
		protected System.Web.UI.WebControls.CheckBox myIsHot;
		protected System.Web.UI.WebControls.CheckBox myIsSpe;
		
		/// <summary>
		/// Depth of the current category, used to pick the matching segment of each child's
		/// pipe-separated name; it is 0 at the root.
		/// </summary>
		private int myLevel=0;
		private int myClassId=0;
		/// <summary>
		/// Lower-case extensions; uploaded extensions are lower-cased before the lookup.
		/// </summary>
		private string[] myPicTypes={".gif",".jpg",".jpeg",".png",".bmp"};
		protected System.Web.UI.WebControls.Label thistype;
		protected System.Web.UI.WebControls.Table ClassList;
		protected System.Web.UI.WebControls.Button Button2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Read on every request, postbacks included, because page fields start fresh each
			// time. A missing ClassId converts to 0, the root; a non-numeric value throws.
			myClassId=System.Convert.ToInt32(Request.QueryString["ClassId"]);  

			if(Page.IsPostBack==false)
			{
				Database();
			}
		}

		protected void Database()
		{
			thistype.Text="";
			thistype.Text="<a class=forumRow href='ProductAdd.aspx?ClassId=0'>商城首页</a>";

			if(myClassId!=0)
			{
				myShopClass.Init(myClassId);
				myLevel=myShopClass.rbShopClassLevel;

				// Name and id paths are split on '|' and paired by index, so segment i of the name
				// links to segment i of the id path. The id path needs at least as many segments
				// as the name path.
				string []myNames=myShopClass.rbShopClassName.Split('|');
				string []myIds=myShopClass.rbShopClassOrder.Split('|');
				for(int i=0;i<=myNames.Length-1;i++)
				{
					thistype.Text=thistype.Text+" >> <a class=XXArticleSort href='ProductAdd.aspx?ClassId="+myIds[i]+"'>"+myNames[i]+"</a>";
				}
			}
			else
			{
				thistype.Text="<a class=forumRow href='ProductAdd.aspx?ClassId=0'>商城首页</a>";
			}

			DataSet Ds=new DataSet("myds");
			Ds=myShopClass.SelectByParent(myClassId);

			// Column 0 of each child row is its id and column 2 is its pipe-separated name path.
			if(Ds.Tables[0].Rows.Count>0) //myClassId
			{
				ClassList.Rows.Clear();

				// Each pass takes up to five rows: seven children give one row of five cells and
				// one of two, with each extra cell guarded by a bound check.
				for(int i=0;i<Ds.Tables[0].Rows.Count;i+=5)
				{
					TableRow tr=new TableRow();
					TableCell tc=new TableCell();

					string myClassName=Ds.Tables[0].Rows[i][2].ToString();
					// At the root myLevel is 0, so the first segment is shown. A name path with
					// fewer than myLevel+1 segments throws.
					string LevelClassName=myClassName.Split('|')[myLevel];

					tc.Text="<a href='ProductAdd.aspx?ClassId="+Ds.Tables[0].Rows[i][0]+"'>"+LevelClassName+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
					tr.Cells.Add(tc);

					if(i+1<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName2=Ds.Tables[0].Rows[i+1][2].ToString();
						string LevelClassName2=myClassName2.Split('|')[myLevel];

						tc.Text="<a href='ProductAdd.aspx?ClassId="+Ds.Tables[0].Rows[i+1][0]+"'>"+LevelClassName2+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					if(i+2<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName3=Ds.Tables[0].Rows[i+2][2].ToString();
						string LevelClassName3=myClassName3.Split('|')[myLevel];

						tc.Text="<a href='ProductAdd.aspx?ClassId="+Ds.Tables[0].Rows[i+2][0]+"'>"+LevelClassName3+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					if(i+3<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName4=Ds.Tables[0].Rows[i+3][2].ToString();
						string LevelClassName4=myClassName4.Split('|')[myLevel];

						tc.Text="<a href='ProductAdd.aspx?ClassId="+Ds.Tables[0].Rows[i+3][0]+"'>"+LevelClassName4+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					if(i+4<Ds.Tables[0].Rows.Count) //myClassId
					{
						tc=new TableCell();

						string myClassName5=Ds.Tables[0].Rows[i+4][2].ToString();
						string LevelClassName5=myClassName5.Split('|')[myLevel];

						tc.Text="<a href='ProductAdd.aspx?ClassId="+Ds.Tables[0].Rows[i+4][0]+"'>"+LevelClassName5+"</a>&nbsp;&nbsp;&nbsp;&nbsp;";
						tr.Cells.Add(tc);
					}

					ClassList.Rows.Add(tr);
				}
			}
			else
			{
				// With no children, the table holds a single message cell.
				ClassList.Rows.Clear();

				TableRow tr=new TableRow();
				TableCell tc=new TableCell();
				tc.Text="此目录下没有子类别了";
				tr.Cells.Add(tc);
				ClassList.Rows.Add(tr);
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Category 0 is the root, where no product is added; the list is rebuilt so the page
			// still shows it.
			if(myClassId==0)
			{
				Database();
				Response.Write("<script>alert('请选择商品类别！')</script>");
			}
			else
			{
		
				// Both files are required; an empty upload has length 0.
				if(Pic.PostedFile.ContentLength==0 || BigPic.PostedFile.ContentLength==0)
				{
					Response.Write("<script>alert('你没有选择商品图片!')</script>");
				}
				else if(Array.IndexOf(myPicTypes,System.IO.Path.GetExtension(Pic.PostedFile.FileName).ToLower())<0 || Array.IndexOf(myPicTypes,System.IO.Path.GetExtension(BigPic.PostedFile.FileName).ToLower())<0)
				{
					Response.Write("<script>alert('商品图片只能是gif、jpg、png或bmp文件!')</script>");
				}
				else
				{
					// Each name is its prefix, then the current time as text with dashes, slashes,
					// spaces, colons and the AM/PM markers in either language removed, then the
					// original extension. The two prefixes keep the small and large names apart
					// when both are made in the same second.
					string filename="Pic";
					string filepath;
					string bigfilename="BigPic";
					filename+=System.DateTime.Now.ToString();
					filename+=System.IO.Path.GetExtension(Pic.PostedFile.FileName);
					filepath=Server.MapPath("../ProductPic/");
					filename=filename.Replace("-","");
					filename=filename.Replace(" ","");
					filename=filename.Replace(":","");
					filename=filename.Replace("PM","");
					filename=filename.Replace("AM","");
					filename=filename.Replace("上午","");
					filename=filename.Replace("下午","");
					filename=filename.Replace("/","");

					filepath+=filename;

					bigfilename+=System.DateTime.Now.ToString();
					bigfilename+=System.IO.Path.GetExtension(BigPic.PostedFile.FileName);
					string bigfilepath=Server.MapPath("../ProductPic/");
					bigfilename=bigfilename.Replace("-","");
					bigfilename=bigfilename.Replace(" ","");
					bigfilename=bigfilename.Replace(":","");
					bigfilename=bigfilename.Replace("PM","");
					bigfilename=bigfilename.Replace("AM","");
					bigfilename=bigfilename.Replace("上午","");
					bigfilename=bigfilename.Replace("下午","");
					bigfilename=bigfilename.Replace("/","");

					bigfilepath+=bigfilename;

					// If either name is taken, neither file is saved and nothing is added.
					if(System.IO.File.Exists(filepath) || System.IO.File.Exists(bigfilepath))
					{
						Response.Write("<script>alert('该文件已经存在！')</script>");
					}
					else
					{
						Pic.PostedFile.SaveAs(filepath);
						BigPic.PostedFile.SaveAs(bigfilepath);
		
						System.Collections.ArrayList al=new System.Collections.ArrayList();
							
						// Positions matter: class id, 0, name, cards, unit, the three prices,
						// description, the two picture paths relative to the site root, stack,
						// sell, three zeros, then the new, special and hot flags as 1 or 0, and
						// the time. The flags go in a different order from the check box fields
						// above.
						al.Add(myClassId);
						al.Add(0);
						al.Add(myName.Text.Trim());
						al.Add(myCards.Text.Trim());
						al.Add(myUnit.Text.Trim());
						al.Add(myPrice.Text.Trim());
						al.Add(myUserPrice.Text.Trim());
						al.Add(myVipPrice.Text.Trim());
						al.Add(myInfo.Text.Trim());
						al.Add("ProductPic/"+filename);
						al.Add("ProductPic/"+bigfilename);
						al.Add(myStack.Text.Trim());
						al.Add(mySell.Text.Trim());

						al.Add(0);
						al.Add(0);
						al.Add(0);
						if(myIsNew.Checked){al.Add(1);}else{al.Add(0);}
						if(myIsSpe.Checked){al.Add(1);}else{al.Add(0);}
						if(myIsHot.Checked){al.Add(1);}else{al.Add(0);}
						
						al.Add(System.DateTime.Now);

						if(myProduct.Add(al)==0)
						{
							Database();
							Response.Write("<script>alert('操作成功！')</script>");
						}
						else
						{
							Database();
							Response.Write("<script>alert('操作失败！')</script>");
						}
					}
				}
			}
		}	


	
	}
}

/*
 * Reads and writes news articles through stored procedures. Init loads one article into the
 * protected fields that the rb-prefixed properties expose. The query methods return a DataSet
 * named "ds", while Add, Up and Del send either a positional ArrayList or an ID and return 0. Each
 * method opens its own connection from the inherited strConn and closes it in finally, so no
 * connection is shared between calls. SQL errors are rethrown as a plain Exception carrying only
 * the message.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace SeltaTo.ClassLib
{
	public class rbNews : rbBase
	{
		protected int NewsId; 	//新闻ID
		protected int ClassId; 	//新闻类别
		protected string NewsTitle; 	//新闻标题
		protected string NewsInfo; 	//新闻内容
		protected string NewsName; 	//作者
		protected DateTime NewsTime; 	//新闻时间
		
		public int rbNewsId
		{
			get{return NewsId;}
			set{NewsId=value;}
		}
		public int rbClassId
		{
			get{return ClassId;}
			set{ClassId=value;}
		}
		public string rbNewsTitle
		{
			get{return NewsTitle;}
			set{NewsTitle=value;}
		}
		public string rbNewsInfo
		{
			get{return NewsInfo;}
			set{NewsInfo=value;}
		}
		public string rbNewsName
		{
			get{return NewsName;}
			set{NewsName=value;}
		}
		public DateTime rbNewsTime
		{
			get{return NewsTime;}
			set{NewsTime=value;}
		}
		
		public rbNews()
		{
		}
		
		//按新闻ID查询
		public void Init(int NewsId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("NewsSleById",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@NewsId",SqlDbType.Int));
				myDA.SelectCommand.Parameters["@NewsId"].Value=NewsId;
				DataSet myDs=new DataSet("ds");  //实例化数据集
				myDA.Fill(myDs);
				
				// The parameter shadows the field, hence this. on each assignment. Each cast needs
				// the column type to match exactly, so a DBNull in a string column throws
				// InvalidCastException, and an empty result throws IndexOutOfRangeException;
				// neither is caught here.
				this.NewsId=(int)myDs.Tables[0].Rows[0]["RBNewsId"];
				this.ClassId=(int)myDs.Tables[0].Rows[0]["RBClassId"];
				this.NewsTitle=(string)myDs.Tables[0].Rows[0]["RBNewsTitle"];
				this.NewsInfo=(string)myDs.Tables[0].Rows[0]["RBNewsInfo"];
				this.NewsName=(string)myDs.Tables[0].Rows[0]["RBNewsName"];
				// The time goes through ToString and DateTime.Parse rather than a cast, so it is
				// read back via the current culture's date text.
				this.NewsTime=DateTime.Parse(myDs.Tables[0].Rows[0]["RBNewsTime"].ToString());
			}
			catch(SqlException E) 
			{ 					
				throw new Exception(E.Message);
			}
			finally
			{
				myConnection.Close();
			}
		}
		
		//根据类别查询新闻
		public DataSet SleByClassId(int ClassId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("NewsSleByClassId",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@ClassId",SqlDbType.Int));
				// Returns every row the procedure gives for this class ID, or an empty table if
				// there are none.
				myDA.SelectCommand.Parameters["@ClassId"].Value=ClassId;
				DataSet myDs=new DataSet("ds");  //实例化数据集
				myDA.Fill(myDs);
				return myDs;
			}
			catch(SqlException E) 
			{ 					
				throw new Exception(E.Message);
			}
			finally
			{
				myConnection.Close();
			}
		}
		
		//根据类别查询最新的6条新闻
		public DataSet SleByClassIdTop6(int ClassId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				// Only the procedure name differs from SleByClassId, so the limit of six newest
				// rows is applied in the database.
				myDA.SelectCommand=new SqlCommand("NewsSleByClassId6",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@ClassId",SqlDbType.Int));
				myDA.SelectCommand.Parameters["@ClassId"].Value=ClassId;
				DataSet myDs=new DataSet("ds");  //实例化数据集
				myDA.Fill(myDs);
				return myDs;
			}
			catch(SqlException E) 
			{ 					
				throw new Exception(E.Message);
			}
			finally
			{
				myConnection.Close();
			}
		}
		

		//新建
		public int Add(ArrayList myParamList)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("NewsAdd",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@ClassId",SqlDbType.Int));
			// Add order: 0 class ID, 1 title, 2 content, 3 author, 4 time. Up uses the same order
			// shifted by one, with the news ID at index 0.
			myCommand.Parameters["@ClassId"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@NewsTitle",SqlDbType.NVarChar,200));
			myCommand.Parameters["@NewsTitle"].Value=myParamList[1];
			// The content is sent as the Text type with no size given, unlike the title, which is
			// capped at 200.
			myCommand.Parameters.Add(new SqlParameter("@NewsInfo",SqlDbType.Text));
			myCommand.Parameters["@NewsInfo"].Value=myParamList[2];
			myCommand.Parameters.Add(new SqlParameter("@NewsName",SqlDbType.NVarChar,20));
			// Only the author slot is converted with ToString, so a null there throws
			// NullReferenceException before the connection opens.
			myCommand.Parameters["@NewsName"].Value=myParamList[3].ToString();
			myCommand.Parameters.Add(new SqlParameter("@NewsTime",SqlDbType.DateTime));
			myCommand.Parameters["@NewsTime"].Value=myParamList[4];
			
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(SqlException E)
			{
				throw new Exception(E.Message);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}
		//更新
		public int Up(ArrayList myParamList)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("NewsUp",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@NewsId",SqlDbType.Int));
			// Index 0 selects which article is updated, and the rest mirror Add; for example, [5,
			// 2, "Title", ...] updates article 5 and moves it to class 2.
			myCommand.Parameters["@NewsId"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@ClassId",SqlDbType.Int));
			myCommand.Parameters["@ClassId"].Value=myParamList[1];
			myCommand.Parameters.Add(new SqlParameter("@NewsTitle",SqlDbType.NVarChar,200));
			myCommand.Parameters["@NewsTitle"].Value=myParamList[2];
			myCommand.Parameters.Add(new SqlParameter("@NewsInfo",SqlDbType.Text));
			myCommand.Parameters["@NewsInfo"].Value=myParamList[3];
			myCommand.Parameters.Add(new SqlParameter("@NewsName",SqlDbType.NVarChar,20));
			myCommand.Parameters["@NewsName"].Value=myParamList[4].ToString();
			myCommand.Parameters.Add(new SqlParameter("@NewsTime",SqlDbType.DateTime));
			myCommand.Parameters["@NewsTime"].Value=myParamList[5];
			
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(SqlException E)
			{
				throw new Exception(E.Message);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}
		
		//删除
		public int Del(int NewsId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("NewsDel",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@NewsId",SqlDbType.Int));
			// The argument is what is sent, not the rbNewsId field it shadows.
			myCommand.Parameters["@NewsId"].Value=NewsId;
			
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				return 0;
			}
			catch(SqlException E)
			{
				throw new Exception(E.Message);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}
		
	}
}

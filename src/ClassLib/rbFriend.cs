/*
 * Stores and reads friend links through stored procedures. The fields describe one link (title,
 * URL, logo, pinned flag and time), and no method reads them. Each method builds its own
 * connection from the inherited strConn, runs one procedure and closes the connection in finally.
 * SleAll and SleTop20 differ only in the procedure name, so any row limit is applied by the
 * database and not here. Add and Del return 0 on success and rethrow SQL errors as a plain
 * Exception holding the message.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace SeltaTo.ClassLib
{
	public class rbFriend : rbBase
	{
		protected int FriendId; 	//友情链接ID
		protected string FriendTitle; 	//友情链接标题
		protected string FriendUrl; 	//友情链接URL
		protected string FriendLogo; 	//友情链接LOGO
		/// <summary>
		/// Held as an int rather than a bool, matching the SqlDbType.Int parameter that Add sends.
		/// </summary>
		protected int FriendIsTop; 	//是否置顶
		protected DateTime FriendTime; 	//友情链接时间
		
		public int rbFriendId
		{
			get{return FriendId;}
			set{FriendId=value;}
		}
		public string rbFriendTitle
		{
			get{return FriendTitle;}
			set{FriendTitle=value;}
		}
		public string rbFriendUrl
		{
			get{return FriendUrl;}
			set{FriendUrl=value;}
		}
		public string rbFriendLogo
		{
			get{return FriendLogo;}
			set{FriendLogo=value;}
		}
		public int rbFriendIsTop
		{
			get{return FriendIsTop;}
			set{FriendIsTop=value;}
		}
		public DateTime rbFriendTime
		{
			get{return FriendTime;}
			set{FriendTime=value;}
		}
		
		public rbFriend()
		{
		}
		
		//列表
		public DataSet SleAll()
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				// The connection is opened before the adapter is built; the finally closes it
				// whether Fill succeeds or throws.
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("FriendSleAll",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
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
		//友情链接仅显示前面20条
		public DataSet SleTop20()
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				// Only the procedure name differs from SleAll, so the limit of twenty rows is
				// applied in the database.
				myDA.SelectCommand=new SqlCommand("FriendSleTop20",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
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
		
		//新增
		public int Add(ArrayList myParamList)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("FriendAdd",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@FriendTitle",SqlDbType.NVarChar,50));
			// The list order is 0 title, 1 URL, 2 logo, 3 pinned flag, 4 time; a shorter list
			// throws ArgumentOutOfRangeException before the connection opens.
			myCommand.Parameters["@FriendTitle"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@FriendUrl",SqlDbType.NVarChar,50));
			// Only the URL is converted with ToString, so a null at index 1 throws
			// NullReferenceException here. The other slots pass their objects straight to the
			// parameters.
			myCommand.Parameters["@FriendUrl"].Value=myParamList[1].ToString();
			myCommand.Parameters.Add(new SqlParameter("@FriendLogo",SqlDbType.NVarChar,50));
			myCommand.Parameters["@FriendLogo"].Value=myParamList[2];
			myCommand.Parameters.Add(new SqlParameter("@FriendIsTop",SqlDbType.Int));
			myCommand.Parameters["@FriendIsTop"].Value=myParamList[3];
			myCommand.Parameters.Add(new SqlParameter("@FriendTime",SqlDbType.DateTime));
			myCommand.Parameters["@FriendTime"].Value=myParamList[4];
			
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
		public int Del(int FriendId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("FriendDel",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@FriendId",SqlDbType.Int));
			// The FriendId parameter shadows the field, so the value sent is the argument and not
			// rbFriendId.
			myCommand.Parameters["@FriendId"].Value=FriendId;
			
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

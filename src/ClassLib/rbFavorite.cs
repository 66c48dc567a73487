/*
 * Wraps the favorites stored procedures in one class. The protected fields and their rb-prefixed
 * properties hold one favorite record, but SleByUId, Add and Del never read or write them, so the
 * methods can run on a fresh instance in any order. Each method opens its own connection from the
 * inherited strConn, runs one procedure and closes the connection in finally. SQL errors come back
 * as a plain Exception carrying only the SqlException message.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace SeltaTo.ClassLib
{
	public class rbFavorite : rbBase
	{
		protected int FavoriteId; 	//收藏ID
		protected int ProductId; 	//产品ID
		protected int UserId; 	//用户ID
		protected DateTime FavoriteTime; 	//收藏时间
		
		public int rbFavoriteId
		{
			get{return FavoriteId;}
			set{FavoriteId=value;}
		}
		public int rbProductId
		{
			get{return ProductId;}
			set{ProductId=value;}
		}
		public int rbUserId
		{
			get{return UserId;}
			set{UserId=value;}
		}
		public DateTime rbFavoriteTime
		{
			get{return FavoriteTime;}
			set{FavoriteTime=value;}
		}
		
		public rbFavorite()
		{
		}
		
		//根据用户号查询
		public DataSet SleByUId(int UserId)
		{
			// The UserId parameter shadows the field of the same name, so this query never changes
			// rbUserId; the result is a DataSet named "ds" whose first table holds whatever rows
			// the procedure returns, possibly none.
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("FavoriteSleByUId",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@UserId",SqlDbType.Int));
				myDA.SelectCommand.Parameters["@UserId"].Value=UserId;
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
			SqlCommand myCommand=new SqlCommand("FavoriteAdd",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@ProductId",SqlDbType.Int));
			// The list is positional: index 0 is the product ID, 1 the user ID, 2 the favorite
			// time. A list shorter than three throws ArgumentOutOfRangeException here, before any
			// connection is opened.
			myCommand.Parameters["@ProductId"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@UserId",SqlDbType.Int));
			myCommand.Parameters["@UserId"].Value=myParamList[1];
			myCommand.Parameters.Add(new SqlParameter("@FavoriteTime",SqlDbType.DateTime));
			myCommand.Parameters["@FavoriteTime"].Value=myParamList[2];
			
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				// Success always returns 0; a failure never returns a value but throws instead.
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
		public int Del(int FavoriteId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("FavoriteDel",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@FavoriteId",SqlDbType.Int));
			// The argument is sent, not the rbFavoriteId field it shadows.
			myCommand.Parameters["@FavoriteId"].Value=FavoriteId;
			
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

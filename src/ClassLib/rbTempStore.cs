/*
 * Manages a user's shopping-cart entries through stored procedures. They list the entries for a
 * user, add one entry from a positional ArrayList, and delete one entry or all of a user's
 * entries. Each method opens and closes its own connection from the inherited strConn. Writes
 * return 0 on success and rethrow SqlExceptions as plain Exceptions carrying only the message.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

//购物车基类
namespace SeltaTo.ClassLib
{
	/// <summary>
	/// rbTempStore 的摘要说明
	/// </summary>
	public class rbTempStore : rbBase
	{
		public rbTempStore()
		{
		}
		/// <summary>
		/// 根据会员ID查询所有的购物车的商品
		/// </summary>
		/// <param name="UserId"></param>
		/// <returns></returns>
		public DataSet SleAll(int UserId)
		{
			SqlConnection myconnection=new SqlConnection(strConn);
			try
			{
				myconnection.Open();
				SqlDataAdapter myCommand =new SqlDataAdapter();
				myCommand.SelectCommand=new SqlCommand("TempStoreSleAll",myconnection);
				myCommand.SelectCommand.CommandType=CommandType.StoredProcedure;
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@UserId",SqlDbType.Int));
				myCommand.SelectCommand.Parameters["@UserId"].Value=UserId;
				DataSet myDataSet=new DataSet("ds");
				myCommand.Fill(myDataSet);
				return myDataSet;

			}
			catch(SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myconnection.Close();

			}
		}

		
		/// <summary>
		/// myParamList is read by position: 0 user id, 1 product id, 2 quantity, 3 price, 4 time. A
		/// list with fewer than five items throws ArgumentOutOfRangeException before any connection
		/// opens.
		/// </summary>
		public int Add(ArrayList myParamList)
		{
			SqlConnection myconnection=new SqlConnection(strConn);
			SqlCommand myAdd =new SqlCommand("TempStoreAdd",myconnection);
			myAdd.CommandType=CommandType.StoredProcedure;
			myAdd.Parameters.Add(new SqlParameter("@RBUserId",SqlDbType.Int));
			myAdd.Parameters["@RBUserId"].Value=myParamList[0];
			myAdd.Parameters.Add(new SqlParameter("@RBProductId",SqlDbType.Int));
			// The product id is sent as its string text and converted to int when the command
			// runs; a null item throws NullReferenceException right here.
			myAdd.Parameters["@RBProductId"].Value=myParamList[1].ToString();
			myAdd.Parameters.Add(new SqlParameter("@RBProductNum",SqlDbType.Int));
			myAdd.Parameters["@RBProductNum"].Value=myParamList[2];
			myAdd.Parameters.Add(new SqlParameter("@RBProductPrice",SqlDbType.Int));
			myAdd.Parameters["@RBProductPrice"].Value=myParamList[3];
			myAdd.Parameters.Add(new SqlParameter("@TempStoreTime",SqlDbType.DateTime));
			myAdd.Parameters["@TempStoreTime"].Value=myParamList[4];
			try
			{
				myconnection.Open();
				myAdd.ExecuteNonQuery();
				return 0;
			}
			catch(SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myAdd.Dispose();
				myconnection.Close();
			}			
		}

		/// <summary>
		/// Removes a single entry by its own TempStoreId and returns 0, or throws on a
		/// SqlException.
		/// </summary>
		public int Del(int TempStoreId)
		{
			SqlConnection myconnection =new SqlConnection(strConn);
			SqlCommand myDel=new SqlCommand("TempStoreDel",myconnection);
			myDel.CommandType=CommandType.StoredProcedure;
			myDel.Parameters.Add(new SqlParameter("@TempStoreId",SqlDbType.Int));
			myDel.Parameters["@TempStoreId"].Value=TempStoreId;
			try
			{
				myconnection.Open();
				myDel.ExecuteNonQuery();
				return 0;
			}
			catch(SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myDel.Dispose();
				myconnection.Close();
			}
		}

		/// <summary>
		/// Removes every entry for UserId; it returns 0 even when none matched, since the
		/// affected-row count is not used.
		/// </summary>
		public int DelAll(int UserId)
		{
			SqlConnection myconnection =new SqlConnection(strConn);
			SqlCommand myDel=new SqlCommand("TempStoreDelAll",myconnection);
			myDel.CommandType=CommandType.StoredProcedure;
			myDel.Parameters.Add(new SqlParameter("@UserId",SqlDbType.Int));
			myDel.Parameters["@UserId"].Value=UserId;
			try
			{
				myconnection.Open();
				myDel.ExecuteNonQuery();
				return 0;
			}
			catch(SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myDel.Dispose();
				myconnection.Close();
			}
		}
	}
}

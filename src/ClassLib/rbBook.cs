/*
 * Saves a guestbook entry through the BookAdd stored procedure. It reads eight values by position
 * from the caller's list and opens and closes a connection of its own for the call.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace SeltaTo.ClassLib
{
	/// <summary>
	/// 留言本
	/// </summary>
	public class rbBook : rbBase
	{
		public rbBook()
		{
		}
		
		//新增留言：类别、姓名、E-mail、地址、电话、标题、内容、时间
		public int Add(ArrayList myParamList)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("BookAdd",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			// Indexes 0 to 7 of the list must hold the values in the order of the comment above; a
			// shorter list throws before the connection is opened.
			myCommand.Parameters.Add(new SqlParameter("@BookKind",SqlDbType.NVarChar,20));
			myCommand.Parameters["@BookKind"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@BookName",SqlDbType.NVarChar,20));
			myCommand.Parameters["@BookName"].Value=myParamList[1];
			myCommand.Parameters.Add(new SqlParameter("@BookEmail",SqlDbType.NVarChar,100));
			myCommand.Parameters["@BookEmail"].Value=myParamList[2];
			myCommand.Parameters.Add(new SqlParameter("@BookAddress",SqlDbType.NVarChar,100));
			myCommand.Parameters["@BookAddress"].Value=myParamList[3];
			myCommand.Parameters.Add(new SqlParameter("@BookTell",SqlDbType.NVarChar,20));
			myCommand.Parameters["@BookTell"].Value=myParamList[4];
			myCommand.Parameters.Add(new SqlParameter("@BookTitle",SqlDbType.NVarChar,200));
			myCommand.Parameters["@BookTitle"].Value=myParamList[5];
			myCommand.Parameters.Add(new SqlParameter("@BookInfo",SqlDbType.NText));
			myCommand.Parameters["@BookInfo"].Value=myParamList[6];
			myCommand.Parameters.Add(new SqlParameter("@BookTime",SqlDbType.DateTime));
			myCommand.Parameters["@BookTime"].Value=myParamList[7];
			
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				// Success always gives 0; a failure never returns a code, it throws.
				return 0;
			}
			catch(SqlException E)
			{
				// A database error is rethrown as a plain Exception that carries only its message,
				// so callers catch Exception rather than SqlException.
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

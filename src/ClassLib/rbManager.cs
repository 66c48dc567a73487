/*
 * Loads, checks and updates administrator accounts through stored procedures. Login and ManagerUp
 * both pass the password through strMd5 before it is sent, so the database only ever receives
 * hashed values from this class. Init fills the instance fields from one row, while Login and
 * ManagerUp work only from their arguments. Each method opens and closes its own connection from
 * the inherited strConn.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;

namespace SeltaTo.ClassLib
{
	public class rbManager : rbBase
	{
		protected int ManagerId; 	//管理员ID
		protected string ManagerName; 	//管理员名
		protected string ManagerPass; 	//管理员密码
		
		public int rbManagerId
		{
			get{return ManagerId;}
			set{ManagerId=value;}
		}
		public string rbManagerName
		{
			get{return ManagerName;}
			set{ManagerName=value;}
		}
		public string rbManagerPass
		{
			get{return ManagerPass;}
			set{ManagerPass=value;}
		}
		
		public rbManager()
		{
		}
		
		//按照管理员ID查询
		public void Init(int ManagerId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("ManagerInfo",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@ManagerId",SqlDbType.Int));
				myDA.SelectCommand.Parameters["@ManagerId"].Value=ManagerId;
				DataSet myDs=new DataSet("ds");  //实例化数据集
				myDA.Fill(myDs);
				
				// The parameter shadows the field, which is why this. is needed to store into the
				// instance. If the procedure returns no row, Rows[0] throws
				// IndexOutOfRangeException; the SqlException catch does not take it, though the
				// finally still closes the connection.
				this.ManagerId=(int)myDs.Tables[0].Rows[0]["RBManagerId"];
				this.ManagerName=(string)myDs.Tables[0].Rows[0]["RBManagerName"];
				this.ManagerPass=(string)myDs.Tables[0].Rows[0]["RBManagerPass"];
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
		
		//后台登陆
		public int Login(string ManagerName,string ManagerPass)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("ManagerLogin",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@ManagerName",SqlDbType.NVarChar,20));
			myCommand.Parameters["@ManagerName"].Value=ManagerName;
			myCommand.Parameters.Add(new SqlParameter("@ManagerPass",SqlDbType.NVarChar,20));
			// The name is sent as given, but the password is hashed first, so the comparison
			// happens against hashed text.
			myCommand.Parameters["@ManagerPass"].Value=strMd5(ManagerPass);

			try
			{
				myConnection.Open();
				SqlDataReader myDr=myCommand.ExecuteReader();
				if (myDr.Read())
				{
					// The first column of the first row is read as text and parsed to an int ID.
					return(int.Parse(myDr.GetValue(0).ToString()));
				}
				else
				{
					return(0);
				}
			}
			catch
			{
				// Every exception, whether from SQL or from the parse, ends here, so 0 stands both
				// for no match and for any failure.
				return(0);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}

		//修改密码
		public int ManagerUp(ArrayList myParamList)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("ManagerUp",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@ManagerId",SqlDbType.Int));
			// List order: 0 manager ID, 1 name, 2 plain password, which is hashed when assigned
			// below.
			myCommand.Parameters["@ManagerId"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@ManagerName",SqlDbType.NVarChar,20));
			myCommand.Parameters["@ManagerName"].Value=myParamList[1];
			myCommand.Parameters.Add(new SqlParameter("@ManagerPass",SqlDbType.NVarChar,20));
			// A null at index 2 throws NullReferenceException here, before the connection is
			// opened.
			myCommand.Parameters["@ManagerPass"].Value=strMd5(myParamList[2].ToString());
			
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

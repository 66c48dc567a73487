/*
 * Base of the data classes: gives them the appSettings connection string and helpers for MD5
 * hashing and for running a query whose first cell is an int.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace SeltaTo.ClassLib
{
	/// <summary>
	/// 数据访问基类：连接字串取自Web.config的appSettings(strConn)
	/// </summary>
	public class rbBase
	{
		protected string strConn=ConfigurationSettings.AppSettings["strConn"];
		protected string strSql;

		public rbBase()
		{
		}

		//MD5
		protected string strMd5(string str)
		{
			return rbFunctions.strMd5(str);
		}

		//执行SQL语句，返回第一行第一列的整数值
		protected int ExecuteSqlVallue(string strSql)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand(strSql,myConnection);
			try
			{
				myConnection.Open();
				// No row gives null, and casting null or a non-int value throws.
				return (int)myCommand.ExecuteScalar();
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}
	}
}

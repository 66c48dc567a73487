/*
 * Reads and writes product category rows in SQL Server. Each call opens its own SqlConnection from
 * the inherited strConn and closes it in a finally block. Reads go through stored procedures into
 * a DataSet. Init instead copies the first row into the protected fields behind the properties.
 * Writes report status as an int: 0 for success, 1 for a rejected name or a caught failure.
 * SqlExceptions from the stored-procedure calls are rethrown as a plain Exception carrying only
 * the message. AddClass and Update call IfExist before writing, and Update also calls SelectById,
 * so each of these opens several connections per call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

//商品类别基类
namespace SeltaTo.ClassLib
{
	/// <summary>
	/// rbShopClass 的摘要说明。
	/// </summary>
	public class rbShopClass  : rbBase
	{
		/// <summary>
		/// Backing fields for the properties below, all filled together by Init; a new instance
		/// holds 0 and null until Init succeeds.
		/// </summary>
		protected int ShopClassId;
		protected int ShopClassSourt;
		protected string ShopClassName;
		protected string ShopClassOrder;
		protected int ShopClassParent;
		protected int ShopClassLevel;
		/// <summary>
		/// 类别id
		/// </summary>
		public int rbShopClassId
		{
			get 
			{
				return ShopClassId;
			}
			set 
			{
				ShopClassId=value;
			}
		}
		/// <summary>
		/// 类别排序字段
		/// </summary>
		public int rbShopClassSourt
		{
			get 
			{
				return ShopClassSourt;
			}
			set 
			{
				ShopClassSourt=value;
			}
		}

		/// <summary>
		/// 类别名称
		/// </summary>
		public string rbShopClassName
		{
			get 
			{
				return ShopClassName;
			}
			set 
			{
				ShopClassName=value;
			}
		}

		/// <summary>
		/// 排序字串
		/// </summary>
		public string rbShopClassOrder
		{
			get 
			{
				return ShopClassOrder;
			}
			set 
			{
				ShopClassOrder=value;
			}
		}

		/// <summary>
		/// 父级类别
		/// </summary>
		public int rbShopClassParent
		{
			get 
			{
				return ShopClassParent;
			}
			set 
			{
				ShopClassParent=value;
			}
		}


		/// <summary>
		/// 树结构级别
		/// </summary>
		public int rbShopClassLevel
		{
			get 
			{
				return ShopClassLevel;
			}
			set 
			{
				ShopClassLevel=value;
			}
		}
		public rbShopClass()
		{			
		}


		/// <summary>
		/// 初始化 Id对象(类别Id
		/// </summary>
		/// <param name="Id"></param>
		public void Init(int Id)
		{
			// Loads one category through the ClassSleById procedure and copies only the first
			// returned row into the fields; extra rows are ignored.
			SqlConnection myconnection=new SqlConnection(strConn);
			try
			{
				myconnection.Open();
				SqlDataAdapter myCommand =new SqlDataAdapter();
				myCommand.SelectCommand=new SqlCommand("ClassSleById",myconnection);
				myCommand.SelectCommand.CommandType=CommandType.StoredProcedure;
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Id",SqlDbType.Int));
				myCommand.SelectCommand.Parameters["@Id"].Value=Id;
				DataSet myDataSet =new DataSet("ds");
				myCommand.Fill(myDataSet);
				// With no matching row, Rows[0] throws IndexOutOfRangeException, and a NULL column
				// makes its cast throw InvalidCastException. Neither is caught by the SqlException
				// handler, and fields assigned before the failing line keep their new values.
				ShopClassId=(int)myDataSet.Tables[0].Rows[0]["RBShopClassId"];
				ShopClassSourt=(int)myDataSet.Tables[0].Rows[0]["RBShopClassSourt"];
				ShopClassName=(string)myDataSet.Tables[0].Rows[0]["RBShopClassName"];
				ShopClassOrder=(string)myDataSet.Tables[0].Rows[0]["RBShopClassOrder"];
				ShopClassParent=(int)myDataSet.Tables[0].Rows[0]["RBShopClassParent"];
				ShopClassLevel=(int)myDataSet.Tables[0].Rows[0]["RBShopClassLevel"];
			}
			catch(SqlException e)
			{
				// Only the message survives, so callers cannot catch SqlException or read its
				// error number.
				throw new Exception(e.Message);
			}
			finally
			{
				myconnection.Close();
			}
			
		}

		/// <summary>
		/// 按类别Id查询
		/// </summary>
		/// <param name="Id">类别Id</param>
		/// <returns></returns>
		public DataSet SelectById(int Id)
		{

			// Runs the same procedure as Init but returns the whole DataSet instead of reading a
			// row, so callers such as Update check Rows.Count before using it.
			SqlConnection myconnection=new SqlConnection(strConn);
			try
			{
				myconnection.Open();
				SqlDataAdapter myCommand =new SqlDataAdapter();
				myCommand.SelectCommand=new SqlCommand("ClassSleById",myconnection);
				myCommand.SelectCommand.CommandType=CommandType.StoredProcedure;
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Id",SqlDbType.Int));
				myCommand.SelectCommand.Parameters["@Id"].Value=Id;
				DataSet myDataSet =new DataSet("ds");
				myCommand.Fill(myDataSet);
				// Fill has already copied the rows, so the returned DataSet stays usable after the
				// finally block closes the connection.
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
		/// 按照其父类进行查询
		/// </summary>
		/// <param name="Parent">父类别id</param>
		/// <returns></returns>
		public DataSet SelectByParent(int Parent)
		{
			SqlConnection myconnection=new SqlConnection(strConn);
			try
			{
				myconnection.Open();
				SqlDataAdapter myCommand =new SqlDataAdapter();
				// Lists categories whose parent is the given id, as returned by ClassSleByParent.
				myCommand.SelectCommand=new SqlCommand("ClassSleByParent",myconnection);
				myCommand.SelectCommand.CommandType=CommandType.StoredProcedure;
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Parent",SqlDbType.Int));
				myCommand.SelectCommand.Parameters["@Parent"].Value=Parent;
				DataSet myDataSet =new DataSet("ds");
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
		/// 按类别的级别进行查询
		/// </summary>
		/// <param name="Level"></param>
		/// <returns></returns>
		public DataSet SelectByLevel(int Level)
		{
			SqlConnection myconnection=new SqlConnection(strConn);
			try
			{
				myconnection.Open();
				SqlDataAdapter myCommand =new SqlDataAdapter();
				// Lists categories at one tree level, as returned by ClassSleByLevel.
				myCommand.SelectCommand=new SqlCommand("ClassSleByLevel",myconnection);
				myCommand.SelectCommand.CommandType=CommandType.StoredProcedure;
				myCommand.SelectCommand.Parameters.Add(new SqlParameter("@Level",SqlDbType.Int));
				myCommand.SelectCommand.Parameters["@Level"].Value=Level;
				DataSet myDataSet =new DataSet("ds");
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
		/// 查询最大Id
		/// </summary>
		/// <returns></returns>
		public int SelectMaxId()
		{
			try
			{
				// Any exception from ExecuteSqlVallue is swallowed below, so a result of 0 can
				// mean either a failed query or a real maximum of 0.
				return ExecuteSqlVallue("Select max(RBShopClassId) from RBShopClass  ");
			}
			catch
			{
				return 0;
			}

		}


		/// <summary>
		/// 查询一个名字判断名字是否重复
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public bool IfExist(String Name)
		{
			// Assigns the inherited strSql field, overwriting whatever Update stored there just
			// before calling this; Update executes its own local string, so its command is
			// unaffected.
			strSql="Select count(*) from RBShopClass where RBShopClassName=@Name";
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand mySel=new SqlCommand(strSql,myConnection);
			mySel.Parameters.Add(new SqlParameter("@Name",SqlDbType.VarChar,1000));
			// The name is sent as a parameter, and a null name is sent as an empty string so the
			// count still runs.
			mySel.Parameters["@Name"].Value=Name??"";
			try
			{
				myConnection.Open();
				return (int)mySel.ExecuteScalar()>0;
			}
			catch
			{
				// Any failure, including an unreachable server, answers false, the same answer as
				// an unused name.
				return false;
			}
			finally
			{
				mySel.Dispose();
				myConnection.Close();
			}
		}

		/// <summary>
		/// 加入类别
		/// </summary>
		/// <param name="Sourt">排序</param>
		/// <param name="Name">名字</param>
		/// <param name="Order">排序内容</param>
		/// <param name="Parent">父级类别</param>
		/// <param name="Level">级别</param>
		/// <returns></returns>
		public int AddClass(int Sourt,String Name,String Order,int Parent,int Level)
		{
			// Returns 1 without writing when IfExist reports the name as taken; otherwise inserts
			// through ClassAdd and returns 0, or throws on a SqlException.
			if(!IfExist(Name))
			{
				SqlConnection myConnection=new SqlConnection(strConn);
				SqlCommand myAdd=new SqlCommand("ClassAdd",myConnection);
				myAdd.CommandType=CommandType.StoredProcedure;
				myAdd.Parameters.Add(new SqlParameter("@Sourt",SqlDbType.Int));
				myAdd.Parameters["@Sourt"].Value=Sourt;
				myAdd.Parameters.Add(new SqlParameter("@Name",SqlDbType.VarChar,1000));
				myAdd.Parameters["@Name"].Value=Name;
				myAdd.Parameters.Add(new SqlParameter("@Order",SqlDbType.VarChar,100));
				myAdd.Parameters["@Order"].Value=Order;
				myAdd.Parameters.Add(new SqlParameter("@Parent",SqlDbType.Int));
				myAdd.Parameters["@Parent"].Value=Parent;
				myAdd.Parameters.Add(new SqlParameter("@Level",SqlDbType.Int));
				myAdd.Parameters["@Level"].Value=Level;
				try
				{
					myConnection.Open();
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
					myConnection.Close();
				}
			}
			else
			{
				return 1;
			}
		}

		/// <summary>
		/// 修改类别的排序字串
		/// </summary>
		/// <param name="Order">排序字串</param>
		/// <param name="Id">类别Id</param>
		/// <returns></returns>
		public int UpdataByOrder(String Order,int Id)
		{
			// Id is an int, so the concatenation adds only digits; Order is a parameter, with null
			// sent as an empty string.
			strSql="update  RBShopClass set  RBShopClassOrder=@Order where RBShopClassId="+Id+"";
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myUp=new SqlCommand(strSql,myConnection);
			myUp.Parameters.Add(new SqlParameter("@Order",SqlDbType.VarChar,100));
			myUp.Parameters["@Order"].Value=Order??"";
			try
			{
				myConnection.Open();
				myUp.ExecuteNonQuery();
				// Returns 0 even when no row has this Id, because the affected-row count is not
				// checked.
				return 0;
			}
			catch
			{
				// Unlike AddClass and DelById, every failure here becomes 1 instead of an
				// exception.
				return 1;
			}
			finally
			{
				myUp.Dispose();
				myConnection.Close();
			}
		}

		/// <summary>
		/// 修改类别名称和排序
		/// </summary>
		/// <param name="Name">名称</param>
		/// <param name="Sourt">排序</param>
		/// <param name="Id">类别Id</param>
		/// <returns></returns>
		public int Update(String Name,int Sourt,int Id)
		{
			// Sourt and Id are ints concatenated into the text; only the name goes in as a
			// parameter.
			string updateSql="update  RBShopClass set  RBShopClassName=@Name,RBShopClassSourt="+Sourt+"  where RBShopClassId="+Id+"";
			strSql=updateSql;
			// Keeping the category's own current name is no duplicate, so the sort value can change
			// alone.
			DataTable myOld=SelectById(Id).Tables[0];
			// && binds tighter than ||, so the write runs if the name is unused or equals this
			// category's stored name. Example: category 5 is named A with sort 2; Update("A",7,5)
			// sees IfExist true but a matching stored name, so only the sort becomes 7. Renaming
			// it to a name held by category 6 returns 1.
			if(!IfExist(Name) || myOld.Rows.Count>0 && (string)myOld.Rows[0]["RBShopClassName"]==Name)
			{
				SqlConnection myConnection=new SqlConnection(strConn);
				SqlCommand myUp=new SqlCommand(updateSql,myConnection);
				myUp.Parameters.Add(new SqlParameter("@Name",SqlDbType.VarChar,1000));
				myUp.Parameters["@Name"].Value=Name??"";
				try
				{
					myConnection.Open();
					myUp.ExecuteNonQuery();
					return 0;
				}
				catch
				{
					return 1;
				}
				finally
				{
					myUp.Dispose();
					myConnection.Close();
				}
			}
			else
				return 1;
		}


		/// <summary>
		/// 按类别Id删除
		/// </summary>
		/// <param name="Id">类别Id</param>
		/// <returns></returns>
		public int DelById(int Id)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			// Deletes through ClassDelById and returns 0, or throws on a SqlException.
			SqlCommand myDel=new SqlCommand("ClassDelById",myConnection);
			myDel.CommandType=CommandType.StoredProcedure;
			myDel.Parameters.Add(new SqlParameter("@Id",SqlDbType.Int));
			myDel.Parameters["@Id"].Value=Id;
			try
			{
				myConnection.Open();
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
				myConnection.Close();
			}
		}
	}
}

/*
 * Manages orders through stored procedures. An order number is held as a string in OrderId but is
 * always sent as a BigInt: Init, Detail and Del convert it with Convert.ToInt64, while Add and
 * OrderUpStatus pass the list value as given. Init loads one order's header fields but leaves
 * OrderDetail untouched; Detail returns the order's rows as a separate DataSet that a caller can
 * store through rbOrderDetail. Each method opens and closes its own connection from strConn, and
 * SQL errors are rethrown as a plain Exception holding the message.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace SeltaTo.ClassLib
{
	public class rbOrder : rbBase
	{
		/// <summary>
		/// A string here, while the database side takes a BigInt; "1001" is sent as the number
		/// 1001.
		/// </summary>
		protected string OrderId; 	//订单ID(号码)
		protected int UserId; 	//客户编号
		protected int OrderStatus; 	//订单状态
		protected string OrderDeliver; 	//送货方式
		protected string OrderPayment; 	//付款方式
		/// <summary>
		/// A whole-number int, matching both the Int parameter in Add and the int cast in Init.
		/// </summary>
		protected int ProductAllMoney; 	//产品总价
		protected string OrderInfo; 	//详细介绍
		/// <summary>
		/// Init never fills this field; it is set only through rbOrderDetail.
		/// </summary>
		protected DataSet OrderDetail; 	//产品列表
		protected DateTime OrderTime; 	//下单时间
		
		public string rbOrderId
		{
			get{return OrderId;}
			set{OrderId=value;}
		}
		public int rbUserId
		{
			get{return UserId;}
			set{UserId=value;}
		}
		public int rbOrderStatus
		{
			get{return OrderStatus;}
			set{OrderStatus=value;}
		}
		public string rbOrderDeliver
		{
			get{return OrderDeliver;}
			set{OrderDeliver=value;}
		}
		public string rbOrderPayment
		{
			get{return OrderPayment;}
			set{OrderPayment=value;}
		}
		public int rbProductAllMoney
		{
			get{return ProductAllMoney;}
			set{ProductAllMoney=value;}
		}
		public string rbOrderInfo
		{
			get{return OrderInfo;}
			set{OrderInfo=value;}
		}
		public DataSet rbOrderDetail
		{
			get{return OrderDetail;}
			set{OrderDetail=value;}
		}
		public DateTime rbOrderTime
		{
			get{return OrderTime;}
			set{OrderTime=value;}
		}
		
		public rbOrder()
		{
		}
		
		//按照订单ID查询
		public void Init(string OrderId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("OrderSleById",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@OrderId",SqlDbType.BigInt));
				// A non-numeric OrderId throws FormatException here. That is not a SqlException,
				// so it passes through uncaught, though the finally still closes the opened
				// connection.
				myDA.SelectCommand.Parameters["@OrderId"].Value=System.Convert.ToInt64(OrderId);
				DataSet myDs=new DataSet("ds");  //实例化数据集
				myDA.Fill(myDs);
				
				// The ID column is turned back into text with ToString, so 1001 reads back as
				// "1001". The other columns are cast directly and need exact types, and an empty
				// result throws IndexOutOfRangeException.
				this.OrderId=myDs.Tables[0].Rows[0]["RBOrderId"].ToString();
				this.UserId=(int)myDs.Tables[0].Rows[0]["RBUserId"];
				this.OrderStatus=(int)myDs.Tables[0].Rows[0]["RBOrderStatus"];
				this.OrderDeliver=(string)myDs.Tables[0].Rows[0]["RBOrderDeliver"];
				this.OrderPayment=(string)myDs.Tables[0].Rows[0]["RBOrderPayment"];
				this.ProductAllMoney=(int)myDs.Tables[0].Rows[0]["RBProductAllMoney"];
				this.OrderInfo=(string)myDs.Tables[0].Rows[0]["RBOrderInfo"];
				// The time is parsed from its text form using the current culture, in the same way
				// as rbNews.Init.
				this.OrderTime=DateTime.Parse(myDs.Tables[0].Rows[0]["RBOrderTime"].ToString());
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
		
		//根据编号查询订单详细产品列表
		public DataSet Detail(string OrderId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("OrderDetail",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@OrderId",SqlDbType.BigInt));
				// Uses the same conversion as Init; the returned DataSet holds whatever rows the
				// procedure gives for that order number, possibly none.
				myDA.SelectCommand.Parameters["@OrderId"].Value=System.Convert.ToInt64(OrderId);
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
		
		
		//列表
		public DataSet SleAll()
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("OrderSleAll",myConnection);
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
		
		//查询某个用户的订单列表
		public DataSet SleByUId(int UserId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myDA=new SqlDataAdapter();
				myDA.SelectCommand=new SqlCommand("OrderSleByUId",myConnection);
				myDA.SelectCommand.CommandType=CommandType.StoredProcedure;
				myDA.SelectCommand.Parameters.Add(new SqlParameter("@UserId",SqlDbType.Int));
				// The argument is sent, not the rbUserId field it shadows; the field is left
				// unchanged.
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
			SqlCommand myCommand=new SqlCommand("OrderAdd",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@OrderId",SqlDbType.BigInt));
			// Positional list: 0 order number, 1 user ID, 2 status, 3 delivery, 4 payment, 5
			// total, 6 details, 7 time. Index 0 is assigned as given and must convert to a 64-bit
			// integer when the command runs.
			myCommand.Parameters["@OrderId"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@UserId",SqlDbType.Int));
			myCommand.Parameters["@UserId"].Value=myParamList[1];
			myCommand.Parameters.Add(new SqlParameter("@OrderStatus",SqlDbType.Int));
			myCommand.Parameters["@OrderStatus"].Value=myParamList[2];
			myCommand.Parameters.Add(new SqlParameter("@OrderDeliver",SqlDbType.NVarChar,50));
			myCommand.Parameters["@OrderDeliver"].Value=myParamList[3];
			myCommand.Parameters.Add(new SqlParameter("@OrderPayment",SqlDbType.NVarChar,50));
			myCommand.Parameters["@OrderPayment"].Value=myParamList[4];
			myCommand.Parameters.Add(new SqlParameter("@ProductAllMoney",SqlDbType.Int));
			myCommand.Parameters["@ProductAllMoney"].Value=myParamList[5];
			myCommand.Parameters.Add(new SqlParameter("@OrderInfo",SqlDbType.NVarChar,200));
			myCommand.Parameters["@OrderInfo"].Value=myParamList[6];
			myCommand.Parameters.Add(new SqlParameter("@OrderTime",SqlDbType.DateTime));
			myCommand.Parameters["@OrderTime"].Value=myParamList[7];
			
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
		//更新产品订单状态
		public int OrderUpStatus(ArrayList myParamList)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("OrderUpStatus",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@OrderId",SqlDbType.BigInt));
			// The list is [order number, new status]; for example, [1001, 2] sets order 1001 to
			// status 2. What each status number means is not defined in this class.
			myCommand.Parameters["@OrderId"].Value=myParamList[0];
			myCommand.Parameters.Add(new SqlParameter("@OrderStatus",SqlDbType.Int));
			myCommand.Parameters["@OrderStatus"].Value=myParamList[1];
			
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
		public int Del(string OrderId)
		{
			SqlConnection myConnection=new SqlConnection(strConn);
			SqlCommand myCommand=new SqlCommand("OrderDel",myConnection);
			myCommand.CommandType=CommandType.StoredProcedure;
			
			myCommand.Parameters.Add(new SqlParameter("@OrderId",SqlDbType.BigInt));
			// The conversion runs before the try, so a non-numeric ID throws FormatException
			// before the connection is ever opened.
			myCommand.Parameters["@OrderId"].Value=System.Convert.ToInt64(OrderId);
			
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

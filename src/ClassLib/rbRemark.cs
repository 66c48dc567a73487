/*
 * Reads and writes product remarks through SQL Server stored procedures, in the same shape as the
 * product class. Each call opens its own connection from the inherited strConn, closes it in
 * finally, and rethrows any SqlException as a plain Exception holding only its message. Init fills
 * the fields from one row, SleAll and SleByPId return DataSets, and Add, Del and DelByPId run
 * non-query procedures that return 0. A remark points at its product through ProductId, which
 * SleByPId and DelByPId use to select or remove remarks by product.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace SeltaTo.ClassLib
{
	public class rbRemark:rbBase
	{
		/// <summary>
		/// Each field mirrors an RB-prefixed column of the row that Init reads.
		/// </summary>
		protected		int			RemarkId;			
		protected		int			ProductId;							
		protected		string		RemarkName;
		protected		string		RemarkTitle;				
		protected		string		RemarkInfo;						
		protected		DateTime	RemarkTime;

		public int	rbRemarkId	{get{return RemarkId;} set{RemarkId = value;}} 			
		public int	rbProductId	{get{return ProductId;} set{ProductId = value;}} 			
		public string	rbRemarkName	{get{return RemarkName;} set{RemarkName = value;}}
		public string	rbRemarkTitle	{get{return RemarkTitle;} set{RemarkTitle = value;}}
		public string	rbRemarkInfo	{get{return RemarkInfo;} set{RemarkInfo = value;}}
		public DateTime	rbRemarkTime	{get{return RemarkTime;} set{RemarkTime = value;}}

		public rbRemark()
		{

		}

		/// <summary>
		/// Loads the first row returned by RemarkSleById. No rows throws IndexOutOfRangeException,
		/// a NULL string column throws InvalidCastException, and the SqlException handler catches
		/// neither.
		/// </summary>
		public void Init(int RemarkId)
		{
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("RemarkSleById",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@RemarkId",SqlDbType.Int));
				myAdapter.SelectCommand.Parameters["@RemarkId"].Value = RemarkId;

				DataSet myDataset = new DataSet("ds");
				myAdapter.Fill(myDataset);

				this.RemarkId = (int)myDataset.Tables[0].Rows[0]["RBRemarkId"];
				this.ProductId = (int)myDataset.Tables[0].Rows[0]["RBProductId"];
				this.RemarkName = (string)myDataset.Tables[0].Rows[0]["RBRemarkName"];
				this.RemarkTitle = (string)myDataset.Tables[0].Rows[0]["RBRemarkTitle"];
				this.RemarkInfo = (string)myDataset.Tables[0].Rows[0]["RBRemarkInfo"];
				// The time is turned into text and parsed back with DateTime.Parse under the
				// current culture. The column need not be a DateTime, but its string form must
				// parse in that culture or a FormatException escapes.
				this.RemarkTime = DateTime.Parse(myDataset.Tables[0].Rows[0]["RBRemarkTime"].ToString());
				
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myConnection.Close();
			}

		}
		//--------------------------------------
		public DataSet SleAll()
		{
			// Sends no parameters, so RemarkSleAll alone decides which remarks come back.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("RemarkSleAll",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;

				DataSet myDataset = new DataSet("ds");
				myAdapter.Fill(myDataset);
				
				return myDataset;
				
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myConnection.Close();
			}
		}
		//--------------------------------------
		public DataSet SleByPId(int ProductId)
		{
			// Returns what RemarkSleByPId selects for the product id. No matching remarks gives an
			// empty result, not an exception.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("RemarkSleByPId",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@ProductId",SqlDbType.Int));
				myAdapter.SelectCommand.Parameters["@ProductId"].Value = ProductId;

				DataSet myDataset = new DataSet("ds");
				myAdapter.Fill(myDataset);
				
				return myDataset;
				
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myConnection.Close();
			}
		}
		//----------------------------------
		public int Add(ArrayList myParamList)
		{
			// Expects five list slots: 0 product id, 1 name, 2 title, 3 info and 4 time. A shorter
			// list throws while the parameters are built, before the connection opens.
			SqlConnection myConnection = new SqlConnection(strConn);
			SqlCommand myCommand = new SqlCommand("RemarkAdd", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			myCommand.Parameters.Add(new SqlParameter("@ProductId", SqlDbType.Int));
			myCommand.Parameters["@ProductId"].Value = myParamList[0];

			myCommand.Parameters.Add(new SqlParameter("@RemarkName", SqlDbType.VarChar,20));
			// Because of ToString, a null in slot 1 throws NullReferenceException here, and any
			// non-string value is sent as its text form.
			myCommand.Parameters["@RemarkName"].Value = myParamList[1].ToString();

			myCommand.Parameters.Add(new SqlParameter("@RemarkTitle", SqlDbType.VarChar,200));
			myCommand.Parameters["@RemarkTitle"].Value = myParamList[2];

			myCommand.Parameters.Add(new SqlParameter("@RemarkInfo", SqlDbType.Text));
			myCommand.Parameters["@RemarkInfo"].Value = myParamList[3];
			
			myCommand.Parameters.Add(new SqlParameter("@RemarkTime", SqlDbType.DateTime));
			myCommand.Parameters["@RemarkTime"].Value = myParamList[4];

			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();

				// Always 0 on success. Errors arrive only as exceptions, and the row count is
				// discarded.
				return 0;

			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}
		//-----------------------------------
		public int Del(int RemarkId)
		{
			// Deletes one remark by its own id through RemarkDel. It returns 0 whether or not a
			// row matched.
			SqlConnection myConnection = new SqlConnection(strConn);
			SqlCommand myCommand = new SqlCommand("RemarkDel", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			myCommand.Parameters.Add(new SqlParameter("@RemarkId", SqlDbType.Int));
			myCommand.Parameters["@RemarkId"].Value = RemarkId;
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();

				return 0;
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}
		//-----------------------------------
		public int DelByPId(int ProductId)
		{
			// Deletes by product id rather than remark id, so one call can remove several remarks.
			// The number removed is not reported.
			SqlConnection myConnection = new SqlConnection(strConn);
			SqlCommand myCommand = new SqlCommand("RemarkDelByPId", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			myCommand.Parameters.Add(new SqlParameter("@ProductId", SqlDbType.Int));
			myCommand.Parameters["@ProductId"].Value = ProductId;
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();

				return 0;
			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				myCommand.Dispose();
				myConnection.Close();
			}
		}
		//----------------------------------------
	}
}

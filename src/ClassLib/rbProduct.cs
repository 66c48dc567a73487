/*
 * Reads and writes product rows through SQL Server stored procedures. Each method opens its own
 * SqlConnection from strConn, which the class takes from its base, and closes it in a finally
 * block. Init loads one product into the protected fields behind the rb-prefixed properties. The
 * Sle methods return a procedure's result as an untyped DataSet named "ds" and leave the fields
 * untouched, while Add and Del run non-query procedures. No connection or state is shared between
 * calls, so they can be made in any order, and each SqlException reaches callers rethrown as a
 * plain Exception carrying only its message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

namespace SeltaTo.ClassLib
{
	/// <summary>
	/// An instance serves two roles: a holder for one product after Init, and a gateway whose query
	/// and write methods neither read nor change those fields.
	/// </summary>
	public class rbProduct:rbBase
	{
		/// <summary>
		/// Each field mirrors an RB-prefixed column read by Init. The casts there need each column
		/// to come back as exactly that CLR type, because unboxing an object to int or casting it
		/// to string does no conversion.
		/// </summary>
		protected		int				ProductId;				
		protected		int				ProductClassId;			
		protected		int				ShopId;					
		protected		string			ProductName;				
		protected		string			ProductCards;				
		protected		string			ProductUnit;	
		protected		int				ProductPrice;			
		protected		int				ProductUserPrice;		
		protected		int				ProductVipPrice;			
		protected		string			ProductInfo;				
		protected		string			ProductPic;				
		protected		string			ProductBigPic;			
		protected		int				ProductStock;			
		protected		int				ProductSell;				
		protected		int				ProductViewNum;

		/// <summary>
		/// Pass-through accessors with no validation. Setting one changes only this object, because
		/// nothing here writes the fields back to the database.
		/// </summary>
		public int	rbProductId	{get{return ProductId;} set{ProductId = value;}} 			
		public int	rbProductClassId	{get{return ProductClassId;} set{ProductClassId = value;}}
		public int	rbShopId	{get{return ShopId;} set{ShopId = value;}}
		public string	rbProductName	{get{return ProductName;} set{ProductName = value;}}
		public string	rbProductCards	{get{return ProductCards;} set{ProductCards = value;}}
		public string	rbProductUnit	{get{return ProductUnit;} set{ProductUnit = value;}}
		public int	rbProductPrice	{get{return ProductPrice;} set{ProductPrice = value;}}
		public int	rbProductUserPrice	{get{return ProductUserPrice;} set{ProductUserPrice = value;}}
		public int	rbProductVipPrice	{get{return ProductVipPrice;} set{ProductVipPrice = value;}}
		public string	rbProductInfo	{get{return ProductInfo;} set{ProductInfo = value;}}
		public string	rbProductPic	{get{return ProductPic;} set{ProductPic = value;}}
		public string	rbProductBigPic	{get{return ProductBigPic;} set{ProductBigPic = value;}}
		public int	rbProductStock	{get{return ProductStock;} set{ProductStock = value;}}
		public int	rbProductSell	{get{return ProductSell;} set{ProductSell = value;}}
		public int	rbProductViewNum	{get{return ProductViewNum;} set{ProductViewNum = value;}}

		/// <summary>
		/// Leaves every field at its default, 0 or null, until Init is called.
		/// </summary>
		public rbProduct()
		{

		}

		/// <summary>
		/// Loads the product with the given id from the first row of the first table that
		/// ProductSleById returns. The parameter shadows the field of the same name, which is why
		/// every assignment below uses this.
		/// </summary>
		public void Init(int ProductId)
		{
			// A new connection for each call. The finally block closes it whether the fill
			// succeeds or throws.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				// Because the connection is opened explicitly, Fill leaves it open afterwards, so
				// the finally block is what closes it.
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleById",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@ProductId",SqlDbType.Int));
				myAdapter.SelectCommand.Parameters["@ProductId"].Value = ProductId;

				DataSet myDataset = new DataSet("ds");
				myAdapter.Fill(myDataset);

				// Only Rows[0] is read. An empty result throws IndexOutOfRangeException and a NULL
				// column fails its cast with InvalidCastException, and the SqlException handler
				// catches neither. Fields assigned before the failing line keep their new values,
				// and later ones keep their old values.
				this.ProductId = (int)myDataset.Tables[0].Rows[0]["RBProductId"];
				this.ProductClassId = (int)myDataset.Tables[0].Rows[0]["RBProductClassId"];
				this.ShopId = (int)myDataset.Tables[0].Rows[0]["RBShopId"];
				this.ProductName = (string)myDataset.Tables[0].Rows[0]["RBProductName"];
				this.ProductCards = (string)myDataset.Tables[0].Rows[0]["RBProductCards"];
				this.ProductUnit = (string)myDataset.Tables[0].Rows[0]["RBProductUnit"];
				this.ProductPrice = (int)myDataset.Tables[0].Rows[0]["RBProductPrice"];
				this.ProductUserPrice = (int)myDataset.Tables[0].Rows[0]["RBProductUserPrice"];
				this.ProductVipPrice = (int)myDataset.Tables[0].Rows[0]["RBProductVipPrice"];
				this.ProductInfo = (string)myDataset.Tables[0].Rows[0]["RBProductInfo"];
				this.ProductPic = (string)myDataset.Tables[0].Rows[0]["RBProductPic"];
				this.ProductBigPic = (string)myDataset.Tables[0].Rows[0]["RBProductBigPic"];
				this.ProductStock = (int)myDataset.Tables[0].Rows[0]["RBProductStock"];
				this.ProductSell = (int)myDataset.Tables[0].Rows[0]["RBProductSell"];
				this.ProductViewNum = (int)myDataset.Tables[0].Rows[0]["RBProductViewNum"];
				
			}
			catch (SqlException e)
			{
				// The new Exception holds only the message, so callers cannot catch SqlException
				// or read its error number, and the original stack trace is not attached.
				throw new Exception(e.Message);
			}
			finally
			{
				myConnection.Close();
			}

		}
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsNew(int ShopId)
		{
			// Returns whatever ProductSleByShopId_IsNew yields for the shop, without copying rows
			// into the fields. A shop with no matching rows gives an empty result, not an
			// exception.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsNew",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@ShopId",SqlDbType.Int));
				myAdapter.SelectCommand.Parameters["@ShopId"].Value = ShopId;

				DataSet myDataset = new DataSet("ds");
				myAdapter.Fill(myDataset);
				
				// Returning inside try still runs the finally block, so the connection is closed
				// before the caller gets the DataSet. The DataSet is disconnected and stays
				// usable.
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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsHots(int ShopId)
		{
			// Same pattern as the method above, and only the procedure name differs. A change to
			// the shared pattern has to be repeated in each copy.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsHots",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@ShopId",SqlDbType.Int));
				myAdapter.SelectCommand.Parameters["@ShopId"].Value = ShopId;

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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsSpe(int ShopId)
		{
			// Same shape again, calling ProductSleByShopId_IsSpe with the shop id as an Int
			// parameter.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsSpe",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@ShopId",SqlDbType.Int));
				myAdapter.SelectCommand.Parameters["@ShopId"].Value = ShopId;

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
		//-------------------------------------------------------------------
		public DataSet SleAll()
		{
			// No parameters are sent, so ProductSleALL alone decides which rows come back.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleALL",myConnection);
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
		//-------------------------------------------------------------------
		public DataSet SleByClassId(string ClassId)
		{
			// ClassId is sent as VarChar with no explicit size, although Init and Add treat the
			// product class id as an int. The text passes through unchanged, and the procedure
			// decides how to compare it.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByClassId",myConnection);
				myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
				myAdapter.SelectCommand.Parameters.Add(new SqlParameter("@ProductClassId",SqlDbType.VarChar));
				myAdapter.SelectCommand.Parameters["@ProductClassId"].Value = ClassId;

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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsANew()
		{
			// Unlike the ShopId variants, this method and the parameterless Sle methods after it
			// send nothing, so any filtering happens inside the named procedure.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsANew",myConnection);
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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsAHots()
		{
			// Parameterless sibling of SleByShopId_IsHots. Only the procedure name changes.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsAHots",myConnection);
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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsASpe()
		{
			// Parameterless sibling of SleByShopId_IsSpe, calling ProductSleByShopId_IsASpe.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsASpe",myConnection);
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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsANew12()
		{
			// Calls a separate procedure from SleByShopId_IsANew. How its result differs is
			// decided in the database, not in this code.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsANew12",myConnection);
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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsAHots12()
		{
			// Same parameterless pattern, calling ProductSleByShopId_IsAHots12.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsAHots12",myConnection);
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
		//-------------------------------------------------------------------
		public DataSet SleByShopId_IsASpe12()
		{
			// Same parameterless pattern, calling ProductSleByShopId_IsASpe12.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleByShopId_IsASpe12",myConnection);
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

		//------------------------------
		public DataSet SleTop20()
		{
			// Any row limit lives inside ProductSleTop20, and this code returns whatever it
			// produces.
			SqlConnection myConnection = new SqlConnection(strConn);
			try
			{
				myConnection.Open();
				SqlDataAdapter myAdapter = new SqlDataAdapter();
				myAdapter.SelectCommand = new SqlCommand("ProductSleTop20",myConnection);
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
		

		/// <summary>
		/// Inserts a product from a positional list whose slots are: 0 class id, 1 shop id, 2 name,
		/// 3 cards, 4 unit, 5 to 7 the three prices, 8 info, 9 pic, 10 big pic, 11 stock, 12 sell,
		/// 13 to 18 the flags IsNew, IsSpe, IsHots, IsANew, IsASpe and IsAHots, and 19 add time.
		/// The object's own fields are not used.
		/// </summary>
		public int Add(ArrayList myParamList)
		{
			SqlConnection myConnection = new SqlConnection(strConn);
			// Parameters are built before the try block. A list with fewer than 20 items therefore
			// throws ArgumentOutOfRangeException here, and the connection is never opened.
			SqlCommand myCommand = new SqlCommand("ProductAdd", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;

			myCommand.Parameters.Add(new SqlParameter("@ProductClassId", SqlDbType.Int));
			myCommand.Parameters["@ProductClassId"].Value = myParamList[0];

			// ShopId goes as VarChar(20) here, while Init reads the shop id as an int. The
			// procedure receives slot 1 as text whether the caller puts a number or a string
			// there.
			myCommand.Parameters.Add(new SqlParameter("@ShopId", SqlDbType.VarChar,20));
			myCommand.Parameters["@ShopId"].Value = myParamList[1];

			myCommand.Parameters.Add(new SqlParameter("@ProductName", SqlDbType.VarChar,100));
			myCommand.Parameters["@ProductName"].Value = myParamList[2];

			myCommand.Parameters.Add(new SqlParameter("@ProductCards", SqlDbType.VarChar,100));
			myCommand.Parameters["@ProductCards"].Value = myParamList[3];

			myCommand.Parameters.Add(new SqlParameter("@ProductUnit", SqlDbType.VarChar,50));
			myCommand.Parameters["@ProductUnit"].Value = myParamList[4];

			myCommand.Parameters.Add(new SqlParameter("@ProductPrice", SqlDbType.Int));
			myCommand.Parameters["@ProductPrice"].Value = myParamList[5];

			myCommand.Parameters.Add(new SqlParameter("@ProductUserPrice", SqlDbType.Int));
			myCommand.Parameters["@ProductUserPrice"].Value = myParamList[6];

			myCommand.Parameters.Add(new SqlParameter("@ProductVipPrice", SqlDbType.Int));
			myCommand.Parameters["@ProductVipPrice"].Value = myParamList[7];

			// Info is sent as Text with no size, while the other strings carry explicit VarChar
			// sizes.
			myCommand.Parameters.Add(new SqlParameter("@ProductInfo", SqlDbType.Text));
			myCommand.Parameters["@ProductInfo"].Value = myParamList[8];

			myCommand.Parameters.Add(new SqlParameter("@ProductPic", SqlDbType.VarChar,100));
			myCommand.Parameters["@ProductPic"].Value = myParamList[9];

			myCommand.Parameters.Add(new SqlParameter("@ProductBigPic", SqlDbType.VarChar,100));
			myCommand.Parameters["@ProductBigPic"].Value = myParamList[10];

			myCommand.Parameters.Add(new SqlParameter("@ProductStock", SqlDbType.Int));
			myCommand.Parameters["@ProductStock"].Value = myParamList[11];

			myCommand.Parameters.Add(new SqlParameter("@ProductSell", SqlDbType.Int));
			myCommand.Parameters["@ProductSell"].Value = myParamList[12];

			// The six flag slots are passed through as Int without checks. Their meaning rests
			// entirely with the procedure.
			myCommand.Parameters.Add(new SqlParameter("@ProductIsNew", SqlDbType.Int));
			myCommand.Parameters["@ProductIsNew"].Value = myParamList[13];

			myCommand.Parameters.Add(new SqlParameter("@ProductIsSpe", SqlDbType.Int));
			myCommand.Parameters["@ProductIsSpe"].Value = myParamList[14];

			myCommand.Parameters.Add(new SqlParameter("@ProductIsHots", SqlDbType.Int));
			myCommand.Parameters["@ProductIsHots"].Value = myParamList[15];

			myCommand.Parameters.Add(new SqlParameter("@ProductIsANew", SqlDbType.Int));
			myCommand.Parameters["@ProductIsANew"].Value = myParamList[16];

			myCommand.Parameters.Add(new SqlParameter("@ProductIsASpe", SqlDbType.Int));
			myCommand.Parameters["@ProductIsASpe"].Value = myParamList[17];

			myCommand.Parameters.Add(new SqlParameter("@ProductIsAHots", SqlDbType.Int));
			myCommand.Parameters["@ProductIsAHots"].Value = myParamList[18];

			// The add time comes from the caller rather than the server clock, so slot 19 must
			// hold a value SqlClient can send as DateTime.
			myCommand.Parameters.Add(new SqlParameter("@ProductAddTime", SqlDbType.DateTime));
			myCommand.Parameters["@ProductAddTime"].Value = myParamList[19];


			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();

				// Success always returns 0, and failure is reported only by exception. The row
				// count from ExecuteNonQuery is discarded.
				return 0;

			}
			catch (SqlException e)
			{
				throw new Exception(e.Message);
			}
			finally
			{
				// The command is disposed before the connection closes, and both steps run on
				// success and on failure.
				myCommand.Dispose();
				myConnection.Close();
			}
		}

		/// <summary>
		/// Deletes through ProductDel by id. It returns 0 even when no row matched, because the
		/// affected count is ignored.
		/// </summary>
		public int Del(int ProductId)
		{
			SqlConnection myConnection = new SqlConnection(strConn);
			SqlCommand myCommand = new SqlCommand("ProductDel", myConnection);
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
	}
}

/*
 * Reads, lists and changes user records in SQL Server through named stored procedures, with each
 * public method opening its own SqlConnection from strConn and closing it in a finally block. The
 * two Init overloads copy one returned row into the protected fields, which the rb-prefixed
 * properties expose. The Sle methods return disconnected DataSets or single integer counts. Add,
 * Del and the Up methods send their values to the database and return 0, and Add first calls
 * CheckUserName and inserts only when the name is not found. The update methods take their values
 * from an ArrayList by position and never read the fields, so the fields change only through Init
 * or the property setters.
 */
using System;
using System.Data;

namespace SeltaTo.ClassLib {
    /// <summary>
    /// strConn and strMd5 are used below but not declared here, so they come from rbBase. Every
    /// method is an instance method, so callers create an rbUser even for list and update calls
    /// that never touch the fields.
    /// </summary>
    public class rbUser : rbBase {

        //变量定义

        /// <summary>
        /// 用户ID
        /// </summary>
        protected int UserId;
        /// <summary>
        /// 用户名
        /// </summary>
        protected string UserName;
        /// <summary>
        /// 用户密码
        /// </summary>
        protected string UserPass;
        /// <summary>
        /// 用户地址
        /// </summary>
        protected string UserAddress;
        /// <summary>
        /// 用户邮编
        /// </summary>
        protected string UserMail;
        /// <summary>
        /// 用户电话
        /// </summary>
        protected string UserTell;
        /// <summary>
        /// 用户QQ
        /// </summary>
        protected string UserQQ;
        /// <summary>
        /// 用户EMAIL
        /// </summary>
        protected string UserEmail;
        /// <summary>
        /// 用户传真
        /// </summary>
        protected string UserFax;
        /// <summary>
        /// 用户中心
        /// </summary>
        protected int UserCent;
        /// <summary>
        /// 用户R币
        /// </summary>
        protected int UserRb;
        /// <summary>
        /// 用户是否VIP
        /// </summary>
        protected int UserIsVip;
        /// <summary>
        /// 用户真实姓名
        /// </summary>
        protected string UserRealName;
        /// <summary>
        /// 用户身份证号
        /// </summary>
        protected string UserIdcard;
        /// <summary>
        /// 用户性别
        /// </summary>
        protected string UserSex;
        /// <summary>
        /// 用户分类
        /// </summary>
        protected string UserKind;
        /// <summary>
        /// 用户账户是否停用
        /// </summary>
        protected int UserIsView;
        /// <summary>
        /// 用户登陆时间
        /// </summary>
        protected DateTime UserLoginTime;
        /// <summary>
        /// 用户上次登陆时间
        /// </summary>
        protected DateTime UserLastLoginTime;
        /// <summary>
        /// 用户登陆次数
        /// </summary>
        protected int UserLoginTimes;

        //属性定义

        /// <summary>
        /// 用户ID
        /// </summary>
        public int rbUserId {
            // Every property below only reads or writes its backing field. Nothing is checked or
            // saved, so setting a property changes only this object; the database changes only
            // when an update method is called with an ArrayList of values.
            get {
                return UserId;
            }
            set {
                UserId = value;
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string rbUserName {
            get {
                return UserName;
            }
            set {
                UserName = value;
            }
        }

        /// <summary>
        /// 用户密码
        /// </summary>
        public string rbUserPass {
            get {
                return UserPass;
            }
            set {
                UserPass = value;
            }
        }

        /// <summary>
        /// 用户地址
        /// </summary>
        public string rbUserAddress {
            get {
                return UserAddress;
            }
            set {
                UserAddress = value;
            }
        }

        /// <summary>
        /// 用户邮编
        /// </summary>
        public string rbUserMail {
            get {
                return UserMail;
            }
            set {
                UserMail = value;
            }
        }

        /// <summary>
        /// 用户电话
        /// </summary>
        public string rbUserTell {
            get {
                return UserTell;
            }
            set {
                UserTell = value;
            }
        }

        /// <summary>
        /// 用户QQ
        /// </summary>
        public string rbUserQQ {
            get {
                return UserQQ;
            }
            set {
                UserQQ = value;
            }
        }

        /// <summary>
        /// 用户EMAIL
        /// </summary>
        public string rbUserEmail {
            get {
                return UserEmail;
            }
            set {
                UserEmail = value;
            }
        }

        /// <summary>
        /// 用户传真
        /// </summary>
        public string rbUserFax {
            get {
                return UserFax;
            }
            set {
                UserFax = value;
            }
        }

        /// <summary>
        /// 用户中心
        /// </summary>
        public int rbUserCent {
            get {
                return UserCent;
            }
            set {
                UserCent = value;
            }
        }


        /// <summary>
        /// 用户R币
        /// </summary>
        public int rbUserRb {
            get {
                return UserRb;
            }
            set {
                UserRb = value;
            }
        }

        /// <summary>
        /// 用户是否VIP
        /// </summary>
        public int rbUserIsVip {
            get {
                return UserIsVip;
            }
            set {
                UserIsVip = value;
            }
        }

        /// <summary>
        /// 用户真实姓名
        /// </summary>
        public string rbUserRealName {
            get {
                return UserRealName;
            }
            set {
                UserRealName = value;
            }
        }

        /// <summary>
        /// 用户身份证号
        /// </summary>
        public string rbUserIdcard {
            get {
                return UserIdcard;
            }
            set {
                UserIdcard = value;
            }
        }

        /// <summary>
        /// 用户性别
        /// </summary>
        public string rbUserSex {
            get {
                return UserSex;
            }
            set {
                UserSex = value;
            }
        }

        /// <summary>
        /// 用户分类
        /// </summary>
        public string rbUserKind {
            get {
                return UserKind;
            }
            set {
                UserKind = value;
            }
        }

        /// <summary>
        /// 用户账户是否停用
        /// </summary>
        public int rbUserIsView {
            get {
                return UserIsView;
            }
            set {
                UserIsView = value;
            }
        }

        /// <summary>
        /// 用户登陆时间
        /// </summary>
        public DateTime rbUserLoginTime {
            get {
                return UserLoginTime;
            }
            set {
                UserLoginTime = value;
            }
        }

        /// <summary>
        /// 用户上次登陆时间
        /// </summary>
        public DateTime rbUserLastLoginTime {
            get {
                return UserLastLoginTime;
            }
            set {
                UserLastLoginTime = value;
            }
        }

        /// <summary>
        /// 用户登陆次数
        /// </summary>
        public int rbUserLoginTimes {
            get {
                return UserLoginTimes;
            }
            set {
                UserLoginTimes = value;
            }
        }

        //构造函数
        public rbUser() {
        }

        //通过User的ID来初始化用户信息
        public void Init(int UserId) {
            // Fills every field from the first row that UserSleById returns. Only SqlException is
            // caught. If the result is empty, Rows[0] throws IndexOutOfRangeException. If a column
            // holds DBNull, the string or int cast throws InvalidCastException. Both reach the
            // caller unchanged, and any fields assigned before the failing column keep their new
            // values.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            try {
                //打开数据库，执行查询得到指定ID的记录

                myConn.Open();
                System.Data.SqlClient.SqlDataAdapter myAd = new System.Data.SqlClient.SqlDataAdapter();
                myAd.SelectCommand = new System.Data.SqlClient.SqlCommand("UserSleById", myConn);
                // StoredProcedure makes SqlClient call the named procedure and pass the parameters
                // added below as its arguments.
                myAd.SelectCommand.CommandType = CommandType.StoredProcedure;

                myAd.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
                // The parameter hides the field of the same name, so this sends the method
                // argument. The field keeps its earlier value until the assignment from the row
                // below.
                myAd.SelectCommand.Parameters["@UserId"].Value = UserId;

                DataSet myDataSet = new DataSet("ds");
                // Fill loads the procedure's first result set into Tables[0]. Every read below
                // uses only Rows[0], so any further rows are ignored.
                myAd.Fill(myDataSet);

                // this. is needed because the parameter hides the field. After a successful call
                // the field holds the RBUserId from the row, not the raw argument.
                this.UserId = (int)myDataSet.Tables[0].Rows[0]["RBUserId"];
                UserName = (string)myDataSet.Tables[0].Rows[0]["RBUserName"];
                UserPass = (string)myDataSet.Tables[0].Rows[0]["RBUserPass"];
                UserAddress = (string)myDataSet.Tables[0].Rows[0]["RBUserAddress"];
                UserMail = (string)myDataSet.Tables[0].Rows[0]["RBUserMail"];
                UserTell = (string)myDataSet.Tables[0].Rows[0]["RBUserTell"];
                UserQQ = (string)myDataSet.Tables[0].Rows[0]["RBUserQQ"];
                UserEmail = (string)myDataSet.Tables[0].Rows[0]["RBUserEmail"];
                UserFax = (string)myDataSet.Tables[0].Rows[0]["RBUserFax"];
                // An unboxing cast needs the exact boxed type, so these int columns must come back
                // as SQL int. A bigint or decimal column would throw InvalidCastException here.
                UserCent = (int)myDataSet.Tables[0].Rows[0]["RBUserCent"];
                UserRb = (int)myDataSet.Tables[0].Rows[0]["RBUserRb"];
                UserIsVip = (int)myDataSet.Tables[0].Rows[0]["RBUserIsVip"];
                UserRealName = (string)myDataSet.Tables[0].Rows[0]["RBUserRealName"];
                UserIdcard = (string)myDataSet.Tables[0].Rows[0]["RBUserIdcard"];
                UserSex = (string)myDataSet.Tables[0].Rows[0]["RBUserSex"];
                UserKind = (string)myDataSet.Tables[0].Rows[0]["RBUserKind"];
                UserIsView = (int)myDataSet.Tables[0].Rows[0]["RBUserIsView"];
                // The dates go to text through ToString and back through DateTime.Parse, using the
                // current culture's format both ways. A DBNull becomes an empty string, and Parse
                // then throws FormatException.
                UserLoginTime = DateTime.Parse(myDataSet.Tables[0].Rows[0]["RBUserLoginTime"].ToString());
                UserLastLoginTime = DateTime.Parse(myDataSet.Tables[0].Rows[0]["RBUserLastLoginTime"].ToString());
                // Int32.Parse on the text form accepts any column whose text is a plain integer;
                // for example, a stored 7 gives 7. DBNull gives empty text and throws
                // FormatException.
                UserLoginTimes = Int32.Parse(myDataSet.Tables[0].Rows[0]["RBUserLoginTimes"].ToString());
            } catch (System.Data.SqlClient.SqlException e) {
                // Callers receive a plain Exception that carries only the SQL error message, so
                // they must catch Exception rather than SqlException. The finally block still
                // runs.
                throw new Exception(e.Message);
            } finally {
                // This runs on success and on every exception path, including the cast and parse
                // errors above, which are not caught.
                myConn.Close();
            }
        }

        //通过User的Name来初始化用户信息
        public void Init(string UserName) {
            // Uses the same field mapping and error behaviour as Init(int), but looks the user up
            // by name through UserSleByName. CheckUserName calls the same procedure, so both
            // methods treat a name as matching in the same way.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            try {
                //打开数据库，执行查询得到指定用户名的记录

                myConn.Open();
                System.Data.SqlClient.SqlDataAdapter myAd = new System.Data.SqlClient.SqlDataAdapter();
                myAd.SelectCommand = new System.Data.SqlClient.SqlCommand("UserSleByName", myConn);
                myAd.SelectCommand.CommandType = CommandType.StoredProcedure;

                // A declared size of 20 limits how many characters of the name SqlClient sends for
                // this VarChar parameter.
                myAd.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserName", SqlDbType.VarChar, 20));
                myAd.SelectCommand.Parameters["@UserName"].Value = UserName;

                DataSet myDataSet = new DataSet("ds");
                myAd.Fill(myDataSet);

                this.UserId = (int)myDataSet.Tables[0].Rows[0]["RBUserId"];
                // this. is required because the parameter UserName hides the field. The field gets
                // the name as stored in the row, which may differ from the argument in whatever
                // ways the procedure's match allows.
                this.UserName = (string)myDataSet.Tables[0].Rows[0]["RBUserName"];
                UserPass = (string)myDataSet.Tables[0].Rows[0]["RBUserPass"];
                UserAddress = (string)myDataSet.Tables[0].Rows[0]["RBUserAddress"];
                UserMail = (string)myDataSet.Tables[0].Rows[0]["RBUserMail"];
                UserTell = (string)myDataSet.Tables[0].Rows[0]["RBUserTell"];
                UserQQ = (string)myDataSet.Tables[0].Rows[0]["RBUserQQ"];
                UserEmail = (string)myDataSet.Tables[0].Rows[0]["RBUserEmail"];
                UserFax = (string)myDataSet.Tables[0].Rows[0]["RBUserFax"];
                UserCent = (int)myDataSet.Tables[0].Rows[0]["RBUserCent"];
                UserRb = (int)myDataSet.Tables[0].Rows[0]["RBUserRb"];
                UserIsVip = (int)myDataSet.Tables[0].Rows[0]["RBUserIsVip"];
                UserRealName = (string)myDataSet.Tables[0].Rows[0]["RBUserRealName"];
                UserIdcard = (string)myDataSet.Tables[0].Rows[0]["RBUserIdcard"];
                UserSex = (string)myDataSet.Tables[0].Rows[0]["RBUserSex"];
                UserKind = (string)myDataSet.Tables[0].Rows[0]["RBUserKind"];
                UserIsView = (int)myDataSet.Tables[0].Rows[0]["RBUserIsView"];
                UserLoginTime = DateTime.Parse(myDataSet.Tables[0].Rows[0]["RBUserLoginTime"].ToString());
                UserLastLoginTime = DateTime.Parse(myDataSet.Tables[0].Rows[0]["RBUserLastLoginTime"].ToString());
                UserLoginTimes = Int32.Parse(myDataSet.Tables[0].Rows[0]["RBUserLoginTimes"].ToString());
            } catch (System.Data.SqlClient.SqlException e) {
                // Same wrapping as in Init(int): the caller gets the message text only.
                throw new Exception(e.Message);
            } finally {
                myConn.Close();
            }
        }

        //得到数据集
        public DataSet SleAll() {
            // Returns the UserSleAll result as a DataSet named ds. The return value is chosen
            // inside try, and finally closes the connection before the caller gets it. The filled
            // DataSet holds its rows in memory, so it stays readable afterwards.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            try {
                myConn.Open();
                System.Data.SqlClient.SqlDataAdapter myAd = new System.Data.SqlClient.SqlDataAdapter();
                myAd.SelectCommand = new System.Data.SqlClient.SqlCommand("UserSleAll", myConn);
                myAd.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataSet myDataSet = new DataSet("ds");
                myAd.Fill(myDataSet);
                return myDataSet;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myConn.Close();
            }
        }
        //得到数据集VIP
        public DataSet SleAllVip() {
            // Same pattern as SleAll, using UserSleAllVip. No argument is sent, so the procedure
            // alone decides which users are included.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            try {
                myConn.Open();
                System.Data.SqlClient.SqlDataAdapter myAd = new System.Data.SqlClient.SqlDataAdapter();
                myAd.SelectCommand = new System.Data.SqlClient.SqlCommand("UserSleAllVip", myConn);
                myAd.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataSet myDataSet = new DataSet("ds");
                myAd.Fill(myDataSet);
                return myDataSet;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myConn.Close();
            }
        }

        //得到最近20个登陆用户
        public DataSet SleTop20() {
            // Same pattern, using UserSleTop20. No count or sort order is sent, so the procedure
            // alone decides how many rows come back and in what order.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            try {
                myConn.Open();
                System.Data.SqlClient.SqlDataAdapter myAd = new System.Data.SqlClient.SqlDataAdapter();
                myAd.SelectCommand = new System.Data.SqlClient.SqlCommand("UserSleTop20", myConn);
                myAd.SelectCommand.CommandType = CommandType.StoredProcedure;
                DataSet myDataSet = new DataSet("ds");
                myAd.Fill(myDataSet);
                return myDataSet;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myConn.Close();
            }
        }

        //根据用户id得到消费金额
        public int SleFCount(int UserId) {
            // Returns the first column of the first row of OrderMoneyByUId for the given id, read
            // as an int.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            try {
                //打开数据库，执行查询得到指定ID的记录

                myConn.Open();
                System.Data.SqlClient.SqlDataAdapter myAd = new System.Data.SqlClient.SqlDataAdapter();
                myAd.SelectCommand = new System.Data.SqlClient.SqlCommand("OrderMoneyByUId", myConn);
                myAd.SelectCommand.CommandType = CommandType.StoredProcedure;

                myAd.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
                myAd.SelectCommand.Parameters["@UserId"].Value = UserId;

                DataSet myDataSet = new DataSet("ds");
                myAd.Fill(myDataSet);

                try {
                    // Any failure to read or parse the value returns 0 instead of an error. A
                    // missing row throws IndexOutOfRangeException, DBNull turns into empty text,
                    // and text that is not a plain integer, such as 12.50, fails int.Parse. The
                    // bare catch turns all of these into 0, while a result of 350 returns 350.
                    return int.Parse(myDataSet.Tables[0].Rows[0][0].ToString());
                } catch {
                    return 0;
                }

            } catch (System.Data.SqlClient.SqlException e) {
                // Only errors from opening the connection or running the procedure reach this
                // point, because parse errors were already turned into 0.
                throw new Exception(e.Message);
            } finally {
                myConn.Close();
            }
        }

        //根据用户id得到收藏数量
        public int SleMCount(int UserId) {
            // Returns the first column of the first row of FavoriteCountByUId for the given id,
            // read as an int.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            try {
                //打开数据库，执行查询得到指定ID的记录

                myConn.Open();
                System.Data.SqlClient.SqlDataAdapter myAd = new System.Data.SqlClient.SqlDataAdapter();
                myAd.SelectCommand = new System.Data.SqlClient.SqlCommand("FavoriteCountByUId", myConn);
                myAd.SelectCommand.CommandType = CommandType.StoredProcedure;

                myAd.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
                myAd.SelectCommand.Parameters["@UserId"].Value = UserId;

                DataSet myDataSet = new DataSet("ds");
                myAd.Fill(myDataSet);
                try {
                    // Uses the same fallback as SleFCount: a missing row, DBNull or non-integer
                    // text returns 0. A result of 0 therefore looks the same whether the count was
                    // zero or could not be read.
                    return int.Parse(myDataSet.Tables[0].Rows[0][0].ToString());
                } catch {
                    return 0;
                }
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myConn.Close();
            }
        }


        //检查登陆
        public bool CheckUserLogin(string UserName, string UserPass) {
            // Returns true when UserSleByNAP returns at least one row for this name and the strMd5
            // form of the password. The password argument itself is never sent.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserSleByNAP", myConn);
            System.Data.SqlClient.SqlDataReader myReader;
            myCmd.CommandType = CommandType.StoredProcedure;
            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserName", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserName"].Value = UserName;
            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserPass", SqlDbType.VarChar, 20));
            // Add and UserUpPass pass their passwords through strMd5 into a VarChar(20) parameter
            // in the same way. A password stored by either method is therefore compared here in
            // the same form.
            myCmd.Parameters["@UserPass"].Value = strMd5(UserPass);
            try {
                myConn.Open();
                myReader = myCmd.ExecuteReader();
                // Only whether a row exists matters; no column is read, so the procedure alone
                // decides what counts as a match.
                if (myReader.Read())              //读取成功，表示登陆成功
                    return true;
                else                              //表示登陆失败
                    return false;
            } catch {
                // Every exception, including a failed connection, returns false. Callers cannot
                // tell a database error from a wrong name or password.
                return false;
            } finally {
                // Runs after the return value is chosen, so the command is disposed and the
                // connection closed on every path.
                myCmd.Dispose();
                myConn.Close();
            }
        }


        //检查用户名是否重名
        public bool CheckUserName(string UserName) {
            // Returns true when UserSleByName returns any row for the name, which means the name
            // is already taken.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserSleByName", myConn);
            System.Data.SqlClient.SqlDataReader myReader;
            myCmd.CommandType = CommandType.StoredProcedure;
            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserName", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserName"].Value = UserName;
            try {
                myConn.Open();
                myReader = myCmd.ExecuteReader();
                if (myReader.Read())              //读取成功，表示用户名已经存在
                    return true;
                else                              //表示用户名不存在
                    return false;
            } catch {
                // An error returns false, which means the name is free. Add then goes on to
                // attempt the insert, and any SqlException from that insert is rethrown.
                return false;
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //添加用户
        public int Add(System.Collections.ArrayList myParamList) {
            // Expects a 14-element list in this order: 0 name, 1 password, 2 email, 3 real name, 4
            // id card, 5 address, 6 UserMail, 7 phone, 8 QQ, 9 fax, 10 sex, 11 kind, 12 login
            // time, 13 last login time. Returns 0 after the insert, or 1 when the name already
            // exists. A null element 0 throws NullReferenceException here.
            if (!CheckUserName(myParamList[0].ToString())) {
                System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
                System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserAdd", myConn);

                myCmd.CommandType = CommandType.StoredProcedure;


                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserName", SqlDbType.VarChar, 20));
                // Element 0 is sent as the raw object, while the check above used its ToString.
                // For a string element, both are the same value.
                myCmd.Parameters["@UserName"].Value = myParamList[0];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserPass", SqlDbType.VarChar, 20));
                // Only the password goes through strMd5, and it is taken via ToString, so element
                // 1 must not be null. The result is the form that CheckUserLogin later compares
                // against.
                myCmd.Parameters["@UserPass"].Value = strMd5(myParamList[1].ToString());

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserEmail", SqlDbType.VarChar, 100));
                myCmd.Parameters["@UserEmail"].Value = myParamList[2];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserRealName", SqlDbType.VarChar, 20));
                myCmd.Parameters["@UserRealName"].Value = myParamList[3];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserIdcard", SqlDbType.VarChar, 100));
                myCmd.Parameters["@UserIdcard"].Value = myParamList[4];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserAddress", SqlDbType.VarChar, 100));
                myCmd.Parameters["@UserAddress"].Value = myParamList[5];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserMail", SqlDbType.VarChar, 6));
                // UserMail is declared with size 6, so at most six characters are sent. UserUpInfo
                // declares the same size for this value.
                myCmd.Parameters["@UserMail"].Value = myParamList[6];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserTell", SqlDbType.VarChar, 20));
                myCmd.Parameters["@UserTell"].Value = myParamList[7];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserQQ", SqlDbType.VarChar, 20));
                myCmd.Parameters["@UserQQ"].Value = myParamList[8];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserFax", SqlDbType.VarChar, 20));
                myCmd.Parameters["@UserFax"].Value = myParamList[9];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserSex", SqlDbType.VarChar, 4));
                // Sex is element 10 here but element 8 in UserUpInfo, because that list has no
                // name or password and puts sex before fax. A list built for one method cannot be
                // passed to the other.
                myCmd.Parameters["@UserSex"].Value = myParamList[10];


                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserKind", SqlDbType.VarChar, 20));
                myCmd.Parameters["@UserKind"].Value = myParamList[11];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserLoginTime", SqlDbType.DateTime));
                // Elements 12 and 13 go into DateTime parameters, so they must be DateTime values
                // or values SqlClient can convert. No default is filled in here.
                myCmd.Parameters["@UserLoginTime"].Value = myParamList[12];

                myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserLastLoginTime", SqlDbType.DateTime));
                myCmd.Parameters["@UserLastLoginTime"].Value = myParamList[13];

                try {
                    myConn.Open();
                    // The affected-row count is ignored. Reaching the return means the procedure
                    // ran without a SqlException, and 0 is the only success value.
                    myCmd.ExecuteNonQuery();
                    return 0;
                } catch (System.Data.SqlClient.SqlException e) {
                    throw new Exception(e.Message);
                } finally {
                    myCmd.Dispose();
                    myConn.Close();
                }
            } else {
                // 1 means the name already existed, and no insert connection was created.
                return 1;
            }
        }

        //修改用户上次登陆时间
        public int UserUpLastLoginTime(System.Collections.ArrayList myParamList) {
            // Sends element 0 as the user id and element 1 as the new last-login time. The
            // UserLastLoginTime field is not changed, so an object already loaded by Init keeps
            // the old time until Init runs again.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpLastLoginTime", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserLastLoginTime", SqlDbType.DateTime));
            myCmd.Parameters["@UserLastLoginTime"].Value = myParamList[1];
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                // Returns 0 even when no row matched the id, because the affected-row count is
                // discarded.
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }
        //修改用户Cent值
        public int UserUpCent(System.Collections.ArrayList myParamList) {
            // Element 0 is the user id and element 1 the UserCent value. Only that one number is
            // sent, so whether it replaces or adds to the stored value is up to the UserUpCent
            // procedure. The UserCent field is not touched.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpCent", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserCent", SqlDbType.Int));
            myCmd.Parameters["@UserCent"].Value = myParamList[1];
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //修改用个人基本资料
        public int UserUpInfo(System.Collections.ArrayList myParamList) {
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpInfo", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;
            // Expects a 10-element list: 0 id, 1 email, 2 real name, 3 id card, 4 address, 5
            // UserMail, 6 phone, 7 QQ, 8 sex, 9 fax. Name, password and the login fields are not
            // part of this update.
            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserEmail", SqlDbType.VarChar, 100));
            myCmd.Parameters["@UserEmail"].Value = myParamList[1];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserRealName", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserRealName"].Value = myParamList[2];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserIdcard", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserIdcard"].Value = myParamList[3];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserAddress", SqlDbType.VarChar, 100));
            myCmd.Parameters["@UserAddress"].Value = myParamList[4];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserMail", SqlDbType.VarChar, 6));
            myCmd.Parameters["@UserMail"].Value = myParamList[5];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserTell", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserTell"].Value = myParamList[6];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserQQ", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserQQ"].Value = myParamList[7];
  
            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserSex", SqlDbType.VarChar, 4));
            myCmd.Parameters["@UserSex"].Value = myParamList[8];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserFax", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserFax"].Value = myParamList[9];
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                // As with the other updates, 0 only means the procedure ran without a
                // SqlException. None of this object's fields are refreshed.
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //修改用登陆次数
        public int UserUpLoginTimes(System.Collections.ArrayList myParamList) {
            // Sends only the user id. No count is passed, so the procedure alone sets the new
            // login count, and the UserLoginTimes field keeps its current value.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpLoginTimes", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //修改用密码
        public int UserUpPass(System.Collections.ArrayList myParamList) {
            // Element 0 is the user id and element 1 the new password. The password goes through
            // strMd5 into a VarChar(20) parameter, as in Add, so CheckUserLogin matches the new
            // password afterwards.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpPass", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserPass", SqlDbType.VarChar, 20));
            myCmd.Parameters["@UserPass"].Value = strMd5(myParamList[1].ToString());
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //修改用户R币
        public int UserUpRb(System.Collections.ArrayList myParamList) {
            // Element 0 is the user id and element 1 the value for UserRb. Only that value is
            // sent, so how the stored amount changes is decided by the procedure. The UserRb field
            // is left as it is.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpRb", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserRb", SqlDbType.Int));
            myCmd.Parameters["@UserRb"].Value = myParamList[1];
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //修改用户状态
        public int UserUpView(System.Collections.ArrayList myParamList) {
            // Element 0 is the user id and element 1 the int sent as @UserIsView, the same column
            // that Init reads into UserIsView. The field itself is not updated.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpView", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserIsView", SqlDbType.Int));
            myCmd.Parameters["@UserIsView"].Value = myParamList[1];
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //修改用户VIP
        public int UserUpVip(System.Collections.ArrayList myParamList) {
            // Element 0 is the user id and element 1 the int sent as @UserIsVip. The UserIsVip
            // field keeps its earlier value until Init runs again.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserUpVip", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = myParamList[0];

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserIsVip", SqlDbType.Int));
            myCmd.Parameters["@UserIsVip"].Value = myParamList[1];
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

        //删除用户
        public int Del(int UserId) {
            // Takes the id directly rather than in a list. The parameter hides the field, so the
            // argument is what gets sent, and this object's own fields are neither used nor
            // cleared.
            System.Data.SqlClient.SqlConnection myConn = new System.Data.SqlClient.SqlConnection(strConn);
            System.Data.SqlClient.SqlCommand myCmd = new System.Data.SqlClient.SqlCommand("UserDel", myConn);

            myCmd.CommandType = CommandType.StoredProcedure;

            myCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.Int));
            myCmd.Parameters["@UserId"].Value = UserId;
            try {
                myConn.Open();
                myCmd.ExecuteNonQuery();
                // Returns 0 whether or not a row with that id existed, because the affected-row
                // count is not checked.
                return 0;
            } catch (System.Data.SqlClient.SqlException e) {
                throw new Exception(e.Message);
            } finally {
                myCmd.Dispose();
                myConn.Close();
            }
        }

    }
}

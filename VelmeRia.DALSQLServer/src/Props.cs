/*
 * Manages the item catalog in NT_Props, user holdings in NT_UserProps, and orders in NT_Order,
 * with the two user balances integral and inteyb kept in NT_User. Buying, using and gifting each
 * run on their own connection and transaction. They move counts between the catalog, the holdings
 * and the balances, and report the outcome as an int code: 1 for success, 0 for no change, 2 or 3
 * for the specific refusals. Catalog reads skip locked items (IsLock = 1). AddUpdateProps shares
 * one parameter builder for both its insert and its update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 数据访问类:Props
    /// </summary>
    public class Props : DbBase, IProps
    {
        /// <summary>
        /// Only unlocked items are listed, newest ID first, and the ID column is not among the
        /// selected fields.
        /// </summary>
        public DataTable getProps()
        {
            string strSql = "select PropsName,Role,Integral,Currency,Path,Total,Sales,IsLock,Type from NT_Props where Islock=0 order by ID desc";
            return DbHelper.ExecuteTable(CommandType.Text, strSql, null);
        }

        /// <summary>
        /// 根据编号获得道具
        /// </summary>
        /// <returns></returns>
        public IDataReader getPropsbyId(int ID)
        {
            SqlParameter parameter = new SqlParameter("@ID", ID);
            string strSql = "select PropsName,Role,Integral,Currency,Path,Total,Sales,IsLock,Type,Pvalue from NT_Props where ID=@ID order by ID desc";
            // The open reader is handed to the caller, who must read and dispose it to release the
            // connection.
            return DbHelper.ExecuteReader(CommandType.Text, strSql, parameter);
        }

        /// <summary>
        /// 获得玩家所有有用的道具
        /// </summary>
        /// <returns></returns>
        public DataTable getPropsbyUserID(int ID)
        {
            SqlParameter parameter = new SqlParameter("@ID", ID);
            // Each row pairs the catalog item with the user's holding, where b.Total is the count
            // the user owns and a.Total is the catalog stock. An item locked after purchase drops
            // out of this list even though the holding row remains.
            string strSql = "select a.ID,a.PropsName,a.Role,a.Integral,a.Currency,a.Path,a.Islock,a.Total,a.Sales,b.UserID,b.Total,a.Type from NT_Props a inner join NT_UserProps b on a.ID=b.PropsID where b.UserID=@ID and a.IsLock=0 order by a.ID desc";
            return DbHelper.ExecuteTable(CommandType.Text, strSql, parameter);
        }

        /// <summary>
        /// 删除道具
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int DelProps(int ID)
        {
            SqlParameter parameter = new SqlParameter("@ID", ID);
            // This removes only the catalog row. Holdings in NT_UserProps for that item are not
            // touched here.
            string strSql = "delete from NT_Props where ID=@ID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameter);
        }

        /// <summary>
        /// 是否去掉
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int LockProps(int ID, int value)
        {
            SqlParameter[] parameter ={
                           new SqlParameter("@ID", SqlDbType.Int,4),
			               new SqlParameter("@value",SqlDbType.Int,4)
			};
            parameter[0].Value = ID;
            parameter[1].Value = value;
            // value is written as given into Islock. Because the listing queries filter on Islock
            // = 0, setting 1 hides the item from them.
            string strSql = "update NT_Props set Islock=@value where ID=@ID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameter);
        }

        /// <summary>
        /// 增加道具
        /// </summary>
        /// <param name="Info">道具类</param>
        /// <param name="flag">0新增、1更新</param>
        /// <returns></returns>
        public int AddUpdateProps(PropsInfo Info, int flag)
        {
            // One 11-parameter array serves both statements. The insert ignores @ID and @Islock,
            // and the update ignores @Sales and @Islock.
            SqlParameter[] parameteras = this.getParameters(Info);
            string strSQl = string.Empty;
            if (flag == 0)
            {
                // New items always start unlocked, with IsLock written as 0.
                strSQl = "insert into NT_Props(PropsName,Role,Integral,Currency,Path,Total,Sales,IsLock,Type,Pvalue) values(@PropsName,@Role,@Integral,@Currency,@Path,@Total,@Sales,0,@Type,@Pvalue)";
            }
            else if (flag == 1)
            {
                // Sales and IsLock are left unchanged by an update. Locking goes through
                // LockProps.
                strSQl = "update NT_Props set PropsName=@PropsName,Role=@Role,Integral=@Integral,Currency=@Currency,Path=@Path,Total=@Total,Type=@Type,Pvalue=@Pvalue where ID=@ID";
            }
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSQl, parameteras);
        }


        /// <summary>
        /// 根据编号查询一个道具
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public PropsInfo GetPropsInfo(int ID)
        {
            // The entity is returned with default values when no row has this ID.
            PropsInfo Info = new PropsInfo();
            SqlParameter parameter = new SqlParameter("@ID", ID);
            string strSql = "select PropsName,Role,Currency,Path,Total,Sales,IsLock,Type,Integral,ID,Pvalue from NT_Props where ID=@ID order by ID desc";
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql, parameter);
            if (reader.Read())
            {
                Info.PropsName = reader.GetString(0);
                // Role and Pvalue are the only columns checked for NULL. The other typed getters
                // throw on a NULL value.
                if (!reader.IsDBNull(1)) Info.Role = reader.GetString(1);
                Info.Currency = reader.GetInt32(2);
                Info.Path = reader.GetString(3);
                Info.Total = reader.GetInt32(4);
                Info.Sales = reader.GetInt32(5);
                // IsLock is read as a bit and stored as 0 or 1.
                Info.Islock = Convert.ToInt32(reader.GetBoolean(6));
                Info.Type = reader.GetInt32(7);
                Info.Integral = reader.GetInt32(8);
                Info.ID = reader.GetInt32(9);
                if (!reader.IsDBNull(10)) Info.Pvalue = reader.GetInt32(10);
            }
            reader.Dispose();
            return Info;
        }

        /// <summary>
        /// The array positions are fixed. The assignments below and the parameter names in
        /// AddUpdateProps rely on this order.
        /// </summary>
        private SqlParameter[] getParameters(PropsInfo Info)
        {
            SqlParameter[] parameter ={
                           new SqlParameter("@ID", SqlDbType.Int,4),
                           new SqlParameter("@PropsName", SqlDbType.NVarChar, 100),
			               new SqlParameter("@Role", SqlDbType.NVarChar, 200),
			               new SqlParameter("@Integral",SqlDbType.Int,4),
			               new SqlParameter("@Currency",SqlDbType.Int,4),
			               new SqlParameter("@Path",SqlDbType.NVarChar,100),
			               new SqlParameter("@Total",SqlDbType.Int,4),
                           new SqlParameter("@Sales",SqlDbType.Int,4),
                           new SqlParameter("@Islock",SqlDbType.Bit,1),
                           new SqlParameter("@Type",SqlDbType.Int,1),
                           new SqlParameter("@Pvalue",SqlDbType.Int,4)
			};
            parameter[0].Value = Info.ID;
            parameter[1].Value = Info.PropsName;
            parameter[2].Value = Info.Role;
            parameter[3].Value = Info.Integral;
            parameter[4].Value = Info.Currency;
            parameter[5].Value = Info.Path;
            parameter[6].Value = Info.Total;
            parameter[7].Value = Info.Sales;
            parameter[8].Value = Info.Islock;
            parameter[9].Value = Info.Type;
            parameter[10].Value = Info.Pvalue;
            return parameter;
        }


        /// <summary>
        /// 购买道具
        /// </summary>
        /// <param name="userID">玩家编号</param>
        /// <param name="integral">所需积分</param>
        /// <param name="PropsID">道具编号</param>
        /// <param name="fg">积分是否大于种子</param>
        /// <returns></returns>
        public int getBuyProps(int userID, int integral, int PropsID, int num, bool fg)
        {
            // A non-positive quantity or a negative price returns 0 before any connection is
            // opened.
            if (num <= 0 || integral < 0)
            {
                return 0;
            }

            SqlConnection Conn = new SqlConnection(DBConfig.CnString);
            Conn.Open();
            SqlTransaction trans = Conn.BeginTransaction();
            try
            {
                // One parameter array is reused by every statement below. Each SQL text picks out
                // the names it needs.
                SqlParameter[] param ={
			               new SqlParameter("@userID",SqlDbType.Int,4),
			               new SqlParameter("@PropsID",SqlDbType.Int,4),
                            new SqlParameter("@num",SqlDbType.Int,4)
			};
                param[0].Value = userID;
                param[1].Value = PropsID;
                param[2].Value = num;
                string strSql = "select integral,inteyb from NT_User where UserID=@userID";
                int i = 0, flag = 0;
                string strSql1 = string.Empty;
                IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql, param);
                // fg chooses which balance pays: integral when true, inteyb when false. With no
                // matching user row, i stays 0.
                while (reader.Read())
                {
                    if (fg == true)
                    {
                        i = int.Parse(reader["integral"].ToString());
                    }
                    else
                    {
                        i = int.Parse(reader["inteyb"].ToString());
                    }
                }
                reader.Dispose();
                // The total cost is price times quantity. For example, integral 100 with num 3
                // costs 300, and a balance of 500 leaves a = 200.
                if (i >= (integral * num))
                {
                    int a = i - (integral * num);
                    strSql = "select Total from dbo.NT_Props where ID=@PropsID";
                    IDataReader reader1 = DbHelper.ExecuteReader(CommandType.Text, strSql, param);
                    while (reader1.Read())
                    {
                        // If stock is below the quantity, for example Total 2 when num is 3, the
                        // method returns 3 before anything is written.
                        if (int.Parse(reader1["Total"].ToString()) < num)
                        {
                            flag = 3;
                            reader1.Dispose();
                            return flag;
                        }
                    }
                    reader1.Dispose();
                    strSql1 = "select count(ID) from NT_UserProps where UserID=@userID and PropsID=@PropsID";
                    // An existing holding row is increased by num. Otherwise a new row starts at
                    // num.
                    if (Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql1, param)) > 0)
                    {
                        strSql1 = "update dbo.NT_UserProps set Total=Total+@num where UserID=@userID and PropsID=@PropsID";
                    }
                    else
                    {
                        strSql1 = "insert dbo.NT_UserProps(UserID,PropsID,Total) values(@userID,@PropsID,@num)";
                    }
                    // The balance is charged only when exactly one holding row changed. flag then
                    // takes that update's row count.
                    if (DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql1, param) == 1)
                    {
                        if (fg == true)
                        {
                            // The new balance a, computed from the earlier read, is written as an
                            // absolute value rather than subtracted in SQL.
                            strSql = "update NT_User set integral=" + a + " where UserID=@userID";
                        }
                        else
                        {
                            strSql = "update NT_User set inteyb=" + a + " where UserID=@userID";
                        }
                        flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param);
                    }
                    if (flag == 1)
                    {
                        // Stock falls and Sales rises by num only after the balance update changed
                        // one row.
                        strSql = "update dbo.NT_Props set Total=Total-@num,Sales=Sales+@num where ID=@PropsID";
                        flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param);
                    }
                }
                else
                {
                    flag = 2;
                }

                trans.Commit();
                // The return codes are 1 for a completed purchase, 2 for an insufficient balance,
                // 3 for insufficient stock, and 0 when a step changed no row.
                return flag;
            }
            catch (SqlException ex)
            {
                trans.Rollback();
                throw ex;
            }
            finally
            {
                // The connection is closed here on every path, including the early return for low
                // stock.
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
        }


        /// <summary>
        /// 玩家使用道具
        /// </summary>
        /// <param name="PropsID">道具编号</param>
        /// <param name="Name">玩家名字</param>
        /// <param name="UserID">玩家编号</param>
        /// <param name="type">0彩蛋1空瓶子2VIP转换道具</param>
        /// <returns></returns>
        public int UseProps(int PropsID, string Name, int UserID, int type)
        {
            SqlConnection Conn = new SqlConnection(DBConfig.CnString);
            Conn.Open();
            SqlTransaction trans = Conn.BeginTransaction();
            try
            {
                SqlParameter[] param ={
			               new SqlParameter("@PropsID",SqlDbType.Int,4),
			               new SqlParameter("@UserID",SqlDbType.Int,4),
			               new SqlParameter("@Name",SqlDbType.NVarChar,50)
			};
                param[0].Value = PropsID;
                param[1].Value = UserID;
                param[2].Value = Name;
                int flag = 0, account = UserID;
                string strSql = null;
                // The name is only checked for existence. Its UserID is not used by the later
                // statements.
                strSql = "select UserID,UserName from NT_User where UserName=@Name";
                IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql, param);
                // The loop body runs at most once: an unknown name returns 2 immediately.
                while (!reader.Read())
                {
                    flag = 2;
                    reader.Dispose();
                    return flag;
                }
                reader.Dispose();
                strSql = "update NT_UserProps set Total=Total-1 where UserID=@UserID and PropsID=@PropsID";
                // The caller's own holding drops by one. flag is 1 only when a holding row for
                // this item existed.
                flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param);
                if (flag == 1)
                {
                    // A holding that reaches 0 is deleted, for example 1 becomes 0 and the row
                    // goes.
                    strSql = "delete from NT_UserProps where UserID=@userID and PropsID=@PropsID and Total=0";
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param);
                }
                // Only type 0 grants a reward. Random.Next(500, 1000) adds between 500 and 999
                // integral to the caller's own account, since account equals UserID. Other types
                // only consume the item here.
                if (type == 0 && flag == 1)
                {
                    Random rd = new Random();
                    strSql = "update NT_User set integral=integral+" + rd.Next(500, 1000) + " where UserID=" + account;
                    flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param);
                }
                trans.Commit();
                // The method returns 1 on success, 0 when the caller held no such item, and 2 for
                // an unknown name.
                return flag;
            }
            catch (SqlException ex)
            {
                trans.Rollback();
                throw ex;
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
        }

        /// <summary>
        /// 玩家送道具
        /// </summary>
        /// <param name="userID">玩家编号</param>
        /// <param name="Name">玩家名字</param>
        /// <param name="num">道具数量</param>
        /// <param name="PropsID">道具编号</param>
        /// <returns></returns>
        public int userGift(int userID, string Name, int num, int PropsID)
        {
            // A non-positive gift quantity returns 0 before connecting.
            if (num <= 0)
            {
                return 0;
            }
            SqlConnection Conn = new SqlConnection(DBConfig.CnString);
            Conn.Open();
            SqlTransaction trans = Conn.BeginTransaction();
            try
            {
                SqlParameter[] param ={
                           new SqlParameter("@Name",SqlDbType.NVarChar,50),
                           new SqlParameter("@num",SqlDbType.Int,4),
                           new SqlParameter("@PropsID",SqlDbType.Int,4),
			               new SqlParameter("@userID",SqlDbType.Int,4)
			};
                param[0].Value = Name;
                param[1].Value = num;
                param[2].Value = PropsID;
                param[3].Value = userID;
                int flag = 0;
                string strSql = "select UserID,UserName from NT_User where UserName=@Name";
                IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql, param);
                // The recipient is found by name. An unknown name returns 2 with nothing written.
                while (!reader.Read())
                {
                    flag = 2;
                    reader.Dispose();
                    return flag;
                }
                // The recipient's ID is read while the reader is still on its row, before it is
                // disposed.
                int account = int.Parse(reader["UserID"].ToString());
                reader.Dispose();
                strSql = "select count(ID) from NT_UserProps where UserID=" + account + " and PropsID=@PropsID";
                // The recipient's holding is incremented if it exists, and created with num
                // otherwise.
                if (Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, param)) > 0)
                {
                    strSql = "update dbo.NT_UserProps set Total=Total+@num where UserID=" + account + " and PropsID=@PropsID";
                }
                else
                {
                    strSql = "insert dbo.NT_UserProps(UserID,PropsID,Total) values(" + account + ",@PropsID,@num)";
                }
                if (DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param) == 1)
                {
                    // Total>=@num makes the giver's decrement fail when they hold too few. For
                    // example, holding 2 and giving 3 changes no row, so flag stays 0.
                    strSql = "update NT_UserProps set Total=Total-@num where UserID=@userID and PropsID=@PropsID and Total>=@num";
                    if (DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param) == 1)
                    {
                        // The giver's holding row is removed once it reaches 0.
                        strSql = "delete from NT_UserProps where UserID=@userID and PropsID=@PropsID and Total=0";
                        DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, param);
                        // Notify receives the same transaction as the item moves.
                        Notify(trans, EnumNotifyType.GiftProps, userID, account, "赠送了道具给您", userID);

                        flag = 1;
                    }
                }
                // Any outcome other than 1 rolls back, which also undoes the recipient's increase
                // made above.
                if (flag != 1)
                {
                    trans.Rollback();
                    return flag;
                }
                trans.Commit();
                return flag;
            }
            catch (SqlException ex)
            {
                trans.Rollback();
                throw ex;
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
        }

        /// <summary>
        /// 增加新的订单
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Name"></param>
        /// <param name="Description"></param>
        /// <param name="Price"></param>
        /// <param name="OrderID"></param>
        /// <returns></returns>
        public int AddOrders(int UserID, string Name, string Description, int Price, string OrderID)
        {
            SqlParameter[] parameter ={
                           new SqlParameter("@UserID",SqlDbType.Int,4),
                           new SqlParameter("@Name",SqlDbType.NVarChar,100),
			               new SqlParameter("@Description",SqlDbType.NVarChar,200),
			               new SqlParameter("@Price",SqlDbType.Int,4),
			               new SqlParameter("@OrderID",SqlDbType.NVarChar,100)
			};
            parameter[0].Value = UserID;
            parameter[1].Value = Name;
            parameter[2].Value = Description;
            parameter[3].Value = Price;
            parameter[4].Value = OrderID;
            // New orders start with State 1 and take their CreateTime from the database clock.
            string strSql = "insert into NT_Order(UserID,OrderID,Name,Description,Price,State,CreateTime) values(@UserID,@OrderID,@Name,@Description,@Price,1,getdate())";
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameter);
        }

        /// <summary>
        /// 处理订单
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="OrderID"></param>
        /// <returns></returns>
        public int UpdateOrders(int UserID, string OrderID)
        {
            SqlConnection Conn = new SqlConnection(DBConfig.CnString);
            Conn.Open();
            SqlTransaction trans = Conn.BeginTransaction();
            try
            {
                int flag = 0;
                SqlParameter[] parameter ={
                           new SqlParameter("@UserID",SqlDbType.Int,4),
			               new SqlParameter("@OrderID",SqlDbType.NVarChar,100)
			};
                parameter[0].Value = UserID;
                parameter[1].Value = OrderID;
                string strSql = "update NT_Order set State=0 where UserID=@UserID and OrderID=@OrderID";
                // The credit runs only when exactly one order row matched this user and OrderID.
                if (DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, parameter) == 1)
                {
                    strSql = "select Price from NT_Order where UserID=@UserID and OrderID=@OrderID";
                    // The order's Price is read within the same transaction and added to the
                    // user's inteyb balance.
                    int a = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, strSql, parameter));
                    strSql = "update NT_User set inteyb=inteyb+" + a + " where UserID=@UserID";
                    flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, parameter);
                }
                trans.Commit();
                // The method returns 1 when the user row was credited, and 0 when no order
                // matched.
                return flag;
            }
            catch (SqlException ex)
            {
                trans.Rollback();
                throw ex;
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
        }

        /// <summary>
        /// 删除道具订单
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public int delOrder(int Id)
        {
            SqlParameter parameter = new SqlParameter("@ID", Id);
            // Orders are deleted by their row ID, not by OrderID, and no balance is changed.
            string strSql = "delete from NT_Order where ID=@ID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameter);
        }
    }
}

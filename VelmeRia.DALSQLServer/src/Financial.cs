/*
 * Stores a user's household bookkeeping in SQL Server: family members in NT_Family, entry
 * categories in NT_FinancialType linked by ParentID, and ledger entries in NT_Financial, which
 * refer to categories in two columns and to a family member. Add and edit methods first look for a
 * clashing name and return 2 without writing. Deleting a category returns 2 or 3 while the
 * category is still referenced; otherwise the row count comes back. Methods that run several
 * commands share one connection, and adding a ledger entry runs the insert, the new-ID lookup and
 * the log entry under one transaction.
 */
using System;
using System.Data;//导入数据库数据类型
using System.Data.SqlClient;//导入Sql Server名称空间
using System.Data.Common;//导入数据库连接对象基类
using System.IO;//导入文件流名称空间
using VelmeRia.Config;
using VelmeRia.Common;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// Return values mix row counts with status codes: 2 means a duplicate name or a category in
    /// use, and 3 means a category with children, so callers cannot treat every positive result as
    /// success.
    /// </summary>
    public class Financial : DbBase, IFinancial
    {
        #region 家庭成员信息
        /// <summary>
        /// 增加修改家庭成员
        /// </summary>
        /// <param name="ID">家庭成员ID</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="Name">姓名</param>
        /// <param name="Sex">性别</param>
        /// <param name="Birthday">生日</param>
        /// <param name="bl">true:增加|false:修改</param>
        /// <returns></returns>
        public int InsertUpDateFamily(int ID, int UserID, string Name, int Sex, string Birthday, bool bl)
        {
            // One parameter array serves both the duplicate check and the write, which works
            // because DbHelper detaches parameters after each command. Birthday is a string bound
            // to a DateTime parameter, so it must convert to a date or the command fails.
            SqlParameter[] Parameters ={
                                           new SqlParameter("@Name",SqlDbType.NVarChar,50),
                                           new SqlParameter("@Sex",SqlDbType.Int,4),
                                           new SqlParameter("@Birthday",SqlDbType.DateTime,8),
                                           new SqlParameter("@ID",SqlDbType.Int,4),
                                           new SqlParameter("@UserID",SqlDbType.Int,4)
                                       };
            Parameters[0].Value = Name;
            Parameters[1].Value = Sex;
            Parameters[2].Value = Birthday;
            Parameters[3].Value = ID;
            Parameters[4].Value = UserID;
            string CommText = string.Empty;//sql语句
            // Adding checks the name against all of this user's members.
            if (bl)
            {
                CommText = "select Name from NT_Family where Name=@Name and UserID=@UserID";
            }
            else
            {
                // Editing leaves out the member's own row, so saving member 5 under its unchanged
                // name finds no clash.
                CommText = "select Name from NT_Family where Name=@Name and ID<>@ID and UserID=@UserID";
            }
            object obj = DbHelper.ExecuteScalar(CommandType.Text, CommText, Parameters);
            // ExecuteScalar gives null when no row matches, so any returned name counts as a
            // clash, and the method returns 2 without writing.
            if (!Convert.IsDBNull(obj) && obj != null)
                return 2;
            else
            {
                // The update matches on ID alone; @UserID is used only by the duplicate check and
                // the insert.
                CommText = "update NT_Family set Name=@Name,Sex=@Sex,Birthday=@Birthday where ID=@ID";
                if (bl)
                    CommText = "insert into NT_Family(UserID,Name,Sex,Birthday) values(@UserID,@Name,@Sex,@Birthday)";
                return DbHelper.ExecuteNonQuery(CommandType.Text, CommText, Parameters);
            }
        }
        /// <summary>
        /// 删除家庭成员
        /// </summary>
        /// <param name="ID">家庭成员ID</param>
        /// <param name="UserID">用户ID, 只删除本人的成员</param>
        /// <returns></returns>
        public int DelFamily(int ID, int UserID)
        {
            // Both IDs must match, so an ID that belongs to another user deletes nothing and
            // returns 0.
            SqlParameter[] Parameters = { new SqlParameter("@ID", ID), new SqlParameter("@UserID", UserID) };
            string CommText = "delete from NT_Family where ID=@ID and UserID=@UserID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, CommText, Parameters);
        }
        /// <summary>
        /// 取得家庭成员信息
        /// </summary>
        /// <param name="ID">家庭成员ID</param>
        /// <returns></returns>
        public IDataReader getFamilyByID(int ID)
        {
            SqlParameter Parameter = new SqlParameter("@ID", ID);
            string CommText = "select ID,Name,Sex,Birthday from NT_Family where ID=@ID";
            // The reader holds its own connection, which closes only when the caller closes the
            // reader.
            return DbHelper.ExecuteReader(CommandType.Text, CommText, Parameter);
        }
        #endregion

        #region 流水帐类型
        /// <summary>
        /// 删除流水帐类型
        /// </summary>
        /// <param name="ID">流水帐类型ID</param>
        /// <param name="value">IsLock的值</param>
        /// <param name="flag">0:删除|1:是否使用 </param>
        /// <returns></returns>
        public int LockDelFinancial(int ID, int value, int flag)
        {
            // One connection carries up to three commands. DbHelper leaves it open between them
            // because it is already open, and the using block closes it.
            string connectionString = DBConfig.CnString;
            //创建连接对象
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                //打开链接
                cn.Open();
                //初始化参数
                SqlParameter Parameter = new SqlParameter("@ID", ID);
                string CommText = "";
                // Usage is checked before children, so a category that is both used by entries and
                // has children returns 2.
                if (flag == 0)
                {
                    //查询流水帐表是否已使用此类型
                    CommText = "select ExpenditureOne,ExpenditureTwo from NT_Financial where ExpenditureOne=@ID or ExpenditureTwo=@ID";
                    // Any ledger entry that names the category in either column blocks the delete
                    // with 2.
                    object o = DbHelper.ExecuteScalar(cn, CommandType.Text, CommText, Parameter);
                    if (!Convert.IsDBNull(o) && o != null)
                        return 2;
                    //查询流水帐类型表是否有子类型
                    CommText = "select ID from NT_FinancialType where ParentID=@ID";
                    // Any direct child category blocks the delete with 3; the same Parameter
                    // object is reused across all three commands.
                    object obj = DbHelper.ExecuteScalar(cn, CommandType.Text, CommText, Parameter);
                    if (!Convert.IsDBNull(obj) && obj != null)
                        return 3;
                    
                    //删除流水帐类型
                    CommText = "delete  from NT_FinancialType where ID=@ID";
                }
                else if (flag == 1)
                { 
                    //根据ID修改IsLock值
                    CommText = "update NT_FinancialType set IsLock="+value+" where ID=@ID";
                }

                // Returns the number of rows deleted or updated, which is 0 when no category has
                // that ID.
                return DbHelper.ExecuteNonQuery(cn, CommandType.Text, CommText, Parameter);
            }
        }
        /// <summary>
        /// 取得流水帐类型
        /// </summary>
        /// <param name="ID">流水帐父ID</param>
        /// <returns></returns>
        public DataTable getFinancialType(int ID)
        {
            SqlParameter Parameter = new SqlParameter("@ID", ID);
            string CommText = "select ID,UserID,ParentID,Name,Type,IsLock from NT_FinancialType where ParentID=@ID";
            // Only direct children of the given parent come back, for all users, without deeper
            // levels.
            return DbHelper.ExecuteTable(CommandType.Text, CommText, Parameter);
        }
        /// <summary>
        /// 取得某条流水帐类型信息
        /// </summary>
        /// <param name="ID">流水帐类型ID</param>
        /// <returns></returns>
        public IDataReader getFinancialByID(int ID)
        {

            SqlParameter Parameter = new SqlParameter("@ID", ID);
            string CommText = "select ID,UserID,ParentID,Name,Type,IsLock from NT_FinancialType where ID=@ID";
            // The caller must close the reader to release its connection.
            return DbHelper.ExecuteReader(CommandType.Text, CommText, Parameter);
        }
        /// <summary>
        /// 增加修改流水帐类型
        /// </summary>
        /// <param name="ParentID">流水帐父ID</param>
        /// <param name="ID">流水帐类型ID</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="Name">名称</param>
        /// <param name="Type">类型类型</param>
        /// <param name="bl">true:增加|false:修改</param>
        /// <returns></returns>
        public int AddUpFinancialType(int ID, int UserID, int ParentID, string Name, int Type, bool bl)
        {
            string connectionString = DBConfig.CnString;
            //创建连接对象
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                // The duplicate check and the write both run on this one open connection.
                cn.Open();
                //SQL语句
                string CommText = null;

                SqlParameter[] Parameters = {
                                                new SqlParameter("@ID",SqlDbType.Int,4),
                                                new SqlParameter("@ParentID",SqlDbType.Int,4),
                                                new SqlParameter("@Name",SqlDbType.NVarChar,50),
                                                new SqlParameter("@Type",SqlDbType.Int,4),
                                                 new SqlParameter("@UserID",SqlDbType.Int,4)
                                            };
                Parameters[0].Value = ID;
                Parameters[1].Value = ParentID;
                Parameters[2].Value = Name;
                Parameters[3].Value = Type;
                Parameters[4].Value = UserID;

                if (bl)//添加
                {
                    // A new name must be unused in the whole table, whatever the user or parent:
                    // if any category is already named "Food", adding another "Food" returns 2.
                    CommText = "select Name from NT_FinancialType where Name=@Name";
                    object obj = DbHelper.ExecuteScalar(cn, CommandType.Text, CommText, Parameters);
                    if (!Convert.IsDBNull(obj) && obj != null)
                        return 2;
                    // New categories start with IsLock 0; LockDelFinancial with flag 1 changes
                    // that value later.
                    CommText = "insert into NT_FinancialType(UserID,ParentID,Name,Type,IsLock) values(@UserID,@ParentID,@Name,@Type,0)";
                }
                else//修改
                {
                    // Editing ignores the category's own row but still clashes with any other
                    // category of the same name.
                    CommText = "select Name from NT_FinancialType where Name=@Name and ID<>@ID";
                    object obj = DbHelper.ExecuteScalar(cn, CommandType.Text, CommText, Parameters);
                    if (!Convert.IsDBNull(obj) && obj != null)
                        return 2;

                    // Only Name and Type change; ParentID and UserID keep their stored values even
                    // though parameters for them are bound.
                    CommText = "update NT_FinancialType set Name=@Name,Type=@Type where ID=@ID";
                }
                //返回值：影响行数
                return DbHelper.ExecuteNonQuery(cn, CommandType.Text, CommText, Parameters);
            }
        }
        #endregion

        #region 流水帐信息
        /// <summary>
        /// 删除流水帐信息
        /// </summary>
        /// <param name="ID">流水帐ID</param>
        /// <param name="UserID">用户ID, 只删除本人的记录</param>
        /// <returns></returns>
        public int DelFinancial(int ID, int UserID)
        {
            SqlParameter[] Parameters = { new SqlParameter("@ID", ID), new SqlParameter("@UserID", UserID) };
            string CommText = "delete from NT_Financial where ID=@ID and UserID=@UserID";
            // As in DelFamily, an entry ID that belongs to another user deletes nothing and
            // returns 0.
            return DbHelper.ExecuteNonQuery(CommandType.Text, CommText, Parameters);
        }
        /// <summary>
        /// 添加修改流水帐信息
        /// </summary>
        /// <param name="Info">流水帐对象</param>
        /// <param name="bl">true:添加|false:修改</param>
        /// <returns></returns>
        public int InsertUpDateFinancial(FinancialInfo Info, bool bl)
        {
            string connectionString = DBConfig.CnString;
            //创建连接对象
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                // The transaction covers the write and the new-ID lookup, and UserLog receives it
                // too, so a database error rolls back what was written under it.
                cn.Open();
                //创建一个事务实例
                SqlTransaction st = cn.BeginTransaction();
                try
                {
                    //初始化Parameter数组
                    SqlParameter[] Parameters = getParameters(Info);

                    string CommText = string.Empty;//sql语句

                    // This action value is what the insert is logged under.
                    EnumUserAction action = EnumUserAction.编辑好友租金;

                    //执行语句
                    CommText = "update NT_Financial set ExpenditureOne=@ExpenditureOne,ExpenditureTwo=@ExpenditureTwo,Amount=@Amount,Type=@Type,Family=@Family,UseTime=@UseTime,Note=@Note where ID=@ID";
                    // Editing updates by ID alone; UserID is bound but only the insert and the
                    // lookup use it.
                    if (bl)
                    {
                        CommText = "insert into NT_Financial(UserID,ExpenditureOne,ExpenditureTwo,Amount,Type,Family,UseTime,Note) values(@UserID,@ExpenditureOne,@ExpenditureTwo,@Amount,@Type,@Family,@UseTime,@Note)";
                    }
                    //返回的值
                    int result = DbHelper.ExecuteNonQuery(st, CommandType.Text, CommText, Parameters);
                    //判断影响行数
                    if (result == 1)
                    {
                        // Only a successful insert goes on to the lookup and the log. An edit
                        // keeps its row count as the result, and an edit that matched no row still
                        // commits, changes nothing and returns 0.
                        if (bl)
                        {
                            //取得添加的新记录ID
                            CommText = "select top 1 ID from NT_Financial where UserID=@UserID order by ID desc";
                            // The lookup takes this user's highest ID and uses it as the new row:
                            // for an insert given ID 120, the log entry is written with 120. The
                            // result then becomes UserLog's return value instead of the insert
                            // count.
                            int ID = int.Parse(Convert.ToString(DbHelper.ExecuteScalar(st, CommandType.Text, CommText, Parameters)));
                            //记录添加日志
                            result = UserLog(st, action, Info.UserID, "添加了流水帐", ID);
                        }
                    }
                    //提交事务
                    st.Commit();
                    //返回值：影响行数
                    return result;

                }
                catch (SqlException e)
                {
                    //事务回滚
                    st.Rollback();
                    // The rollback undoes everything written under the transaction before the
                    // error propagates.
                    throw e;
                }
                finally
                {
                    // This runs after the commit or the rollback, so the connection is closed
                    // before the method returns or the error leaves it.
                    if (cn.State == ConnectionState.Open)
                        cn.Close();
                }
            }
        }
        /// <summary>
        /// 初始化Parameter数组
        /// </summary>
        /// <param name="Info">流水帐对象</param>
        /// <returns></returns>
        private SqlParameter[] getParameters(FinancialInfo Info)
        {
            //初始化Parameter数组
            SqlParameter[] Parameters ={
                                            new SqlParameter("@ID",SqlDbType.Int,4),
                                            new SqlParameter("@UserID",SqlDbType.Int,4),
                                            new SqlParameter("@ExpenditureOne",SqlDbType.Int,4),
                                            new SqlParameter("@ExpenditureTwo",SqlDbType.Int,4),
                                            new SqlParameter("@Amount",SqlDbType.NVarChar,50),
                                            new SqlParameter("@Type",SqlDbType.Int,4),
                                            new SqlParameter("@Family",SqlDbType.Int,4),
                                            new SqlParameter("@UseTime",SqlDbType.DateTime,8),
                                            new SqlParameter("@Note",SqlDbType.NVarChar,100)
                                      };
            // Positions must match the array above. Index 0 is @ID, used only by the update, and
            // index 1 is @UserID, used by the insert and the ID lookup. A null Note reaches the
            // database as NULL because PrepareCommand turns null input values into DBNull.
            Parameters[0].Value = Info.ID;
            Parameters[1].Value = Info.UserID;
            Parameters[2].Value = Info.ExpenditureOne;
            Parameters[3].Value = Info.ExpenditureTwo;
            // Amount is bound as text in an NVarChar parameter, not as a number.
            Parameters[4].Value = Info.Amount;
            Parameters[5].Value = Info.Type;
            Parameters[6].Value = Info.Family;
            Parameters[7].Value = Info.UseTime;
            Parameters[8].Value = Info.Note;

            return Parameters;
        }
        /// <summary>
        /// 取得某条流水帐信息
        /// </summary>
        /// <param name="ID">流水帐ID</param>
        /// <returns></returns>
        public IDataReader getFinancial(int ID)
        {
            SqlParameter Parameter = new SqlParameter("@ID", ID);
            string CommText = "select UserID,ExpenditureOne,ExpenditureTwo,Amount,Type,Family,UseTime,Note from NT_Financial where ID=@ID";
            // The caller must close the reader to release its connection.
            return DbHelper.ExecuteReader(CommandType.Text, CommText, Parameter);
        }
        /// <summary>
        /// 取得用户的流水帐类型信息
        /// </summary>
        /// <param name="ID">父流水帐ID</param>
        /// <param name="UserID">用户ID</param>
        /// <returns></returns>
        public DataTable getFinancialByUserID(int ID, int UserID)
        {
            SqlParameter[] Parameters ={
                                           new SqlParameter("@ID",SqlDbType.Int,4),
                                           new SqlParameter("@UserID",SqlDbType.Int,4)
                                       };
            Parameters[0].Value = ID;
            Parameters[1].Value = UserID;

            // Shared categories stored with UserID 0 come back together with the user's own
            // categories under the same parent.
            string CommText = "select ID,UserID,ParentID,Name,Type,IsLock from NT_FinancialType where (UserID=@UserID or UserID=0) and ParentID=@ID";
            return DbHelper.ExecuteTable(CommandType.Text, CommText, Parameters);
        }
        /// <summary>
        /// 取得用户的家庭成员信息
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns></returns>
        public DataTable getFamilyByUserID(int UserID)
        {
            //参数
            SqlParameter Parameter = new SqlParameter("@UserID", UserID);
            //SQL脚本
            string CommText = "select ID,Name,Sex,Birthday from NT_Family where UserID=@UserID";
            //返回值：数据库表
            return DbHelper.ExecuteTable(CommandType.Text, CommText, Parameter);
        }
        /// <summary>
        /// 取得某条详细流水帐信息
        /// </summary>
        /// <param name="ID">流水帐详细ID</param>
        /// <returns></returns>
        public IDataReader getFinancialDByID(int ID)
        {
            SqlParameter[] Parameters = {
                                                new SqlParameter("@ID",SqlDbType.Int,4)
                                            };
            Parameters[0].Value = ID;

            // Type 0 and 1 map to fixed labels and any other value gives NULL. The family member
            // and second-category names are looked up by subquery, and each is NULL when no row
            // matches.
            string CommText = "select a.ID,LogTime=a.UseTime,a.Note,a.Amount,a.Type,Name=case a.Type when '0' then '支出' when '1' then '收入' end,FamilyName=(select b.Name from NT_Family b where b.ID=a.Family),ExpenditureTwo=(select c.Name from NT_FinancialType c where c.ID=a.ExpenditureTwo) from NT_Financial a  where ID=@ID  order by a.ID desc";
            // The caller must close the reader to release its connection.
            return DbHelper.ExecuteReader(CommandType.Text, CommText, Parameters);
        }
        #endregion
    }
}

/*
 * Manages club membership rows in NT_CarClubUser and mirrors approved members into the club's user
 * group. A State of 0 marks an approved member: Count, UserList, AdminList and IsAdopt read only
 * such rows, and Adopt sets State to 0 on a pending row. Add and Adopt run on their own connection
 * and transaction. Both look up the club's GroupID in NT_CarClub, then add the user to
 * NT_GroupMember and raise NT_UserGroup.Members, so on a SqlException the whole set of changes is
 * rolled back. The other methods are single statements sent through DbHelper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 汽车爱好者社团用户管理类
    /// </summary>
    public class CarClubUser : DbBase,ICarClubUser
    {
        /// <summary>
        /// 增加汽车爱好者社团用户
        /// </summary>
        /// <param name="Info">出入参数ClubUserInfo汽车爱好者社团用户实体对象</param>
        /// <returns>成功返回当前记录编号,不成功返回-1,返回错误-2</returns>
        public int Add(CarClubUserInfo Info)
        {
            // A dedicated connection is opened so every statement below can join one transaction,
            // and the finally block closes it however the method ends.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction transaction = cn.BeginTransaction();
            try
            {
                // The same array serves the count and the insert, and each statement uses only the
                // parameters it names.
                SqlParameter[] parameters = getParameters(Info);
                string sql = "Select Count([ID]) From [NT_CarClubUser] Where [UserID]=@UserID And [ClubID]=@ClubID";
                // If the user already has a row for this club, no second row is inserted and go
                // keeps the count, for example 1, as the return value.
                int go = Convert.ToInt32(DbHelper.ExecuteScalar(transaction, CommandType.Text, sql, parameters)); 
                if (go == 0)
                {
                    sql = "Insert Into [NT_CarClubUser]([UserID],[ClubID],[isAdmin],[State]) Values(@UserID,@ClubID,@isAdmin,@State)";
                    // go now holds what ExecuteNonQuery reports for the insert.
                    go = Convert.ToInt32(DbHelper.ExecuteNonQuery(transaction, CommandType.Text, sql, parameters));
                }
                // The group step depends only on the State passed in, not on whether a row was
                // just inserted. A user added with State 0 goes straight into the club's group,
                // while other states wait for Adopt.
                if(Info.State==0)
                {
                    //获取社团组编号
                    sql = "Select [GroupID] From [NT_CarClub] Where [id]=" + Info.ClubID;
                    int GroupID = Convert.ToInt32(DbHelper.ExecuteScalar(transaction, CommandType.Text, sql, null));
                    sql = "Select Count([ID]) From [NT_GroupMember] Where [GroupID]=" + GroupID + " And [UserID]=" + Info.UserID;
                    int Exist = Convert.ToInt32(DbHelper.ExecuteScalar(transaction, CommandType.Text, sql, null));
                    if (Exist == 0)
                    {
                        // New group members get Grade 2 and the current time as JoinTime.
                        sql = "Insert Into [NT_GroupMember]([GroupID],[UserID],[JoinTime],[Grade]) Values(" + GroupID + "," + Info.UserID + ",'" + DateTime.Now + "',2)";
                        DbHelper.ExecuteNonQuery(transaction, CommandType.Text, sql,null);
                        // The member count is raised only with the insert.
                        sql = "Update [NT_UserGroup] Set [Members]=[Members]+1 Where [GroupID]=" + GroupID;
                        DbHelper.ExecuteNonQuery(transaction, CommandType.Text, sql, null);
                    }
                }
                // Commit runs only after every earlier step has returned, so the club row, the
                // group member and the Members count are saved as one unit.
                transaction.Commit();
                return go;
            }
            catch (SqlException e)
            {
                // Rolling back undoes any insert or Members increment made so far, before the
                // exception reaches the caller.
                transaction.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }
        /// <summary>
        /// 删除汽车爱好者社团用户
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回当前记录编号,不成功返回-1,返回错误-2</returns>
        public int Del(int UserID,int ClubID)
        {
            // Only the club-user row is removed. The NT_GroupMember row and the Members count set
            // by Add or Adopt stay as they are.
            string sql = "Delete From [NT_CarClubUser] Where [UserID]=" + UserID + " And [ClubID]=" + ClubID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, null));
        }
        /// <summary>
        /// 设置爱好者社团管理员
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回当前记录编号,不成功返回-1,返回错误-2</returns>
        public int SetAdmin(int UserID, int ClubID)
        {
            // The flag is set whatever the row's State, so a pending member can be marked admin,
            // yet AdminList shows only approved admins.
            string sql = "Update [NT_CarClubUser] Set [isAdmin]=1 Where [UserID]=" + UserID + " And [ClubID]=" + ClubID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, null));
        }
        /// <summary>
        /// 删除爱好者社团管理员
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回当前记录编号,不成功返回-1,返回错误-2</returns>
        public int DelAdmin(int UserID, int ClubID)
        {
            string sql = "Update [NT_CarClubUser] Set [isAdmin]=0 Where [UserID]=" + UserID + " And [ClubID]=" + ClubID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, null));
        }
        /// <summary>
        /// 通过汽车爱好者社团用户申请
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回1,不成功返回-1,返回错误-2</returns>
        public int Adopt(int UserID, int ClubID)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction transaction = cn.BeginTransaction();
            try
            {
                // Approving sets State to 0, the value that Count, IsAdopt and the list queries
                // treat as approved.
                string sql = "Update [NT_CarClubUser] Set [State]=0 Where [UserID]=" + UserID + " And [ClubID]=" + ClubID;
                // go holds the update's result and becomes the return value. The group steps below
                // run even if no row matched.
                int go = Convert.ToInt32(DbHelper.ExecuteNonQuery(transaction, CommandType.Text, sql, null));
                //获取社团组编号
                sql = "Select [GroupID] From [NT_CarClub] Where [id]=" + ClubID;
                int GroupID = Convert.ToInt32(DbHelper.ExecuteScalar(transaction, CommandType.Text, sql, null));
                sql = "Select Count([ID]) From [NT_GroupMember] Where [GroupID]=" + GroupID + " And [UserID]=" + UserID;
                int Exist = Convert.ToInt32(DbHelper.ExecuteScalar(transaction, CommandType.Text, sql, null));
                if (Exist == 0)
                {
                    sql = "Insert Into [NT_GroupMember]([GroupID],[UserID],[JoinTime],[Grade]) Values(" + GroupID + "," + UserID + ",'" + DateTime.Now + "',2)";
                    DbHelper.ExecuteNonQuery(transaction, CommandType.Text, sql, null);
                    // Members rises only with the insert, so approving twice raises it once.
                    sql = "Update [NT_UserGroup] Set [Members]=[Members]+1 Where [GroupID]=" + GroupID;
                    DbHelper.ExecuteNonQuery(transaction, CommandType.Text, sql, null);
                }
                transaction.Commit();
                return go;
            }
            catch (SqlException e)
            {
                transaction.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }
        /// <summary>
        /// 是否是爱好者社团管理员
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回true/不成功返回false</returns>
        public bool isAdmin(int UserID, int ClubID)
        {
            bool go = false;
            // Count always yields one row, so result is a number. Any row with isAdmin=1 for the
            // pair makes the result true, whatever its State.
            string sql = "Select Count([ID]) From [NT_CarClubUser] Where [UserID]=" + UserID + " And isAdmin=1 And [ClubID]=" + ClubID;
            int result = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, null));
            if (result > 0) go = true;
            return go;
        }
        /// <summary>
        /// 是否是汽车爱好者社团用户
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回true/不成功返回false</returns>
        public bool isClubUser(int UserID, int ClubID)
        {
            bool go = false;
            // Pending members count too, because State is not filtered. Use IsAdopt to test
            // whether a member is approved.
            string sql = "Select Count([ID]) From [NT_CarClubUser] Where [UserID]=" + UserID + " And [ClubID]=" + ClubID;
            int result = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, null));
            if (result > 0)  go = true;
            return go;
        }
        /// <summary>
        /// 通过身份验证
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回true/不成功返回false</returns>
        public bool IsAdopt(int UserID, int ClubID)
        {
            bool go = false;
            // With no row, ExecuteScalar gives null: a user who never joined is not approved.
            string sql = "Select [State] From [NT_CarClubUser] Where [UserID]=" + UserID + " And [ClubID]=" + ClubID;
            object result = DbHelper.ExecuteScalar(CommandType.Text, sql, null);
            // A State other than 0 means the application is still pending, so false is returned.
            if (result != null && Convert.ToInt32(result) == 0) go = true;
            return go;
        }
        /// <summary>
        /// 获取汽车爱好者社团用户数
        /// </summary>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回数量值</returns>
        public int Count(int ClubID)
        {
            // Counts only approved members (State 0), unlike UserClubCount, which counts every row
            // of the user.
            string sql = "Select Count([ID]) From [NT_CarClubUser] Where [ClubID]=" + ClubID+" And [State]=0";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, null));
        }
        /// <summary>
        /// 获取用户加入汽车爱好者社团个数
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <returns>成功返回数量值</returns>
        public int UserClubCount(int UserID)
        {
            // Includes pending applications, because State is not filtered.
            string sql = "Select Count([ID]) From [NT_CarClubUser] Where [UserID]=" + UserID;
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, null));
        }
        /// <summary>
        /// 获取爱好者社团管理员列表
        /// </summary>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回数据表</returns>
        public DataTable AdminList(int ClubID)
        {
            // The inner joins drop any admin whose user row or Province area row is missing. The
            // result columns are UserID, UserName and the area Name.
            string sql = "Select a.[UserID],b.[UserName],c.[Name] From [NT_CarClubUser] As a Inner Join [NT_User] As b On a.[UserID]=b.[UserID] Inner Join [NT_Dict_Area] as c On b.[Province]=c.[ID] Where a.[ClubID]="+ClubID+" And a.[State]=0 And a.[isAdmin]=1";
            return DbHelper.ExecuteTable(CommandType.Text, sql, null);
        }
        /// <summary>
        /// 获取爱好者社团用户列表
        /// </summary>
        /// <param name="ClubID">社团编号</param>
        /// <returns>成功返回数据表</returns>
        public DataTable UserList(int ClubID)
        {
            // The photo is left-joined with IsLock=0 inside the join condition, so a member
            // without an unlocked portrait still appears, with a null FilePath.
            string sql = "Select a.[UserID],b.[UserName],c.[Name],d.[FilePath] From [NT_CarClubUser] as a Inner Join [NT_User] as b ON a.[userid]=b.[userid] Inner Join [NT_Dict_Area] as c ON b.[Province]=c.[id] Left Join [Nt_Photo] as d On b.[Portrait]=d.[PhotoID] And d.[IsLock]=0 Where a.[ClubID]=" + ClubID+" And  a.[State]=0";
            return DbHelper.ExecuteTable(CommandType.Text, sql, null);
        }
        /// <summary>
        /// 返回实体对象
        /// </summary>
        /// <param name="ID">编号</param>
        /// <returns>实体对象</returns>
        public CarClubUserInfo Info(int ID)
        {
            CarClubUserInfo Info = new CarClubUserInfo();
            string sql = "Select [ID],[UserID],[ClubID],[isAdmin],[State]" +
                         "From [NT_CarClubUser] Where [ID]=" + ID;
            IDataReader Info_IRd = DbHelper.ExecuteReader(CommandType.Text, sql, null);
            // Unlike GetInfo in CarATCComment, an ID with no row returns an entity with default
            // field values rather than null, so a null check cannot detect a missing row.
            if (Info_IRd.Read())
            {
                // Each column is turned into a string and parsed again, so a database null becomes
                // an empty string, which Convert.ToInt32 rejects with an exception.
                Info.ID = Convert.ToInt32(Info_IRd["ID"].ToString());
                Info.UserID = Convert.ToInt32(Info_IRd["UserID"].ToString());
                Info.ClubID = Convert.ToInt32(Info_IRd["ClubID"].ToString());
                Info.isAdmin = Convert.ToInt32(Info_IRd["isAdmin"].ToString());
                Info.State = Convert.ToInt32(Info_IRd["State"].ToString());
            }
            Info_IRd.Close();           
            return Info;
        }
        private SqlParameter[] getParameters(CarClubUserInfo Info)
        {
            SqlParameter[] p = new SqlParameter[5];
            p[0] = new SqlParameter("@ID", SqlDbType.Int, 4);
            p[0].Value = Info.ID;
            p[1] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            p[1].Value = Info.UserID;
            p[2] = new SqlParameter("@ClubID", SqlDbType.Int, 4);
            p[2].Value = Info.ClubID;
            p[3] = new SqlParameter("@isAdmin", SqlDbType.Int, 4);
            p[3].Value = Info.isAdmin;
            p[4] = new SqlParameter("@State", SqlDbType.Int, 4);
            p[4].Value = Info.State;
            return p;
        }
    }
}

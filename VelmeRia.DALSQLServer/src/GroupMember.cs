/*
 * Reads and writes group membership rows in SQL Server: joining, leaving, granting and removing
 * the admin grade, and queries over members and pending invitations. Each writing method opens its
 * own connection and transaction, runs every statement on that transaction through DbHelper and
 * then commits. On a SqlException it rolls back and rethrows, and the connection is closed in
 * finally. Join and Out keep the Members counter in NT_UserGroup in step with NT_GroupMember rows
 * and write a user log entry through UserLog. SetAdmin sends a notice through Notify, which
 * DelAdmin, QuitGroup and Out delete again. The read methods run one statement without a
 * transaction.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 群成员管理类
    /// </summary>
    public class GroupMember : DbBase, IGroupMember
    {
        #region GroupMemberDAL 方法
        /// <summary>
        /// 入队
        /// </summary>
        /// <param name="Info">成员信息</param>
        /// <returns>0:失败其他成功</returns>
        public int Join(GroupMemberInfo Info)
        {
            // Everything below runs on one transaction, so a failure leaves no member row without
            // its counter update and log entry.
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            SqlTransaction TF = CN.BeginTransaction();
            try
            {
                int Result = 0;
                // The same parameter array is passed to the count, insert and update statements,
                // and each statement uses only the names it references.
                SqlParameter[] Parms = getParameters(Info);
                string Sql = "Select Count([ID]) From [NT_GroupMember] Where [GroupID]=@GroupID And [UserID]=@UserID";
                // The existence check runs inside the transaction, before the insert.
                int IsExhist = Convert.ToInt32(DbHelper.ExecuteScalar(TF, CommandType.Text, Sql, Parms));
                // If the user is already in the group, nothing is written, Result stays 0 and the
                // empty transaction is still committed.
                if (IsExhist == 0)
                {
                    Sql = "Insert Into [NT_GroupMember]([GroupID],[UserID],[JoinTime],[Grade]) Values(@GroupID,@UserID,@JoinTime,@Grade)";
                    DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql, Parms);
                    Sql = "Update [NT_UserGroup] Set [Members]=[Members]+1 Where [GroupID]=@GroupID";
                    DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql, Parms);
                    // The return value comes from UserLog, not from the insert, so a successful
                    // join reports whatever that call returns.
                    Result = UserLog(TF, EnumUserAction.JoinInGroup, Info.UserID, "加入了一个群", new int[] { Info.GroupID });
                }
                TF.Commit();
                return Result;
            }
            catch (SqlException SE)
            {
                TF.Rollback();
                throw SE;
            }
            finally
            {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }
        /// <summary>
        /// 出队
        /// </summary>
        /// <param name="UserID">出队会员ID</param>
        /// <param name="GroupID">群ID</param>
        /// <returns>大于0成功</returns>
        public int Out(int UserID, int GroupID)
        {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            SqlTransaction TF = CN.BeginTransaction();
            try
            {
                string Sql = "Delete From [NT_GroupMember] Where [GroupID]=" + GroupID + " And [UserID]=" + UserID + "";
                // Result is the number of membership rows deleted. Every follow-up step runs only
                // when it is above 0, and the same count is returned, so a non-member gets 0.
                int Result = DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                if (Result > 0)
                {
                    // Locks this user's earlier log entries for this group with action types 5 to
                    // 8. The OutGroup entry is written after, so it is not locked.
                    Sql = "Update [NT_UserLog] Set [IsLock]=1 Where ([UserID]=" + UserID + " And [CorrespondInfo]=" + GroupID + " And ([ActionType]=7 Or [ActionType]=6  Or [ActionType]=5 Or [ActionType]=8)) ";
                    DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                    UserLog(TF, EnumUserAction.OutGroup, UserID, "退出了一个群", new int[] { GroupID });
                    // This decrement mirrors the increment in Join.
                    Sql = "Update [NT_UserGroup] Set [Members]=[Members]-1 Where [GroupID]=" + GroupID;
                    DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                    // This removes invitations in this group where the leaving user is either the
                    // inviter (UserID) or the invitee (JoinUserID).
                    Sql = string.Concat("Delete From [NT_GroupInvite] Where [GroupID]=", GroupID, " And ([UserID]=", UserID, " Or [JoinUserID]=", UserID, ")");
                    DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                    Sql = string.Concat("Delete From [NT_GroupDiscuss] Where [UserID]=", UserID, " And [GroupID]=", GroupID, "");
                    DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                    #region 退小队时接收收到的消息删除
                    // This removes any admin-grant notices the user received for this group, which
                    // matches the cleanup in DelAdmin and QuitGroup.
                    Sql = string.Concat("Delete From [NT_Notice] Where [Receiver]=", UserID, " And [MsgType]=", (int)EnumNotifyType.SetAdmin, " And [Correspond]=", GroupID);
                    DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                    #endregion
                }
                TF.Commit();
                return Result;
            }
            catch (SqlException SE)
            {
                TF.Rollback();
                throw SE;
            }
            finally
            {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }
        /// <summary>
        /// 设置协助管理员
        /// </summary>
        /// <param name="GroupUserID">成员ID</param>
        /// <param name="GroupID">群ID</param>
        /// <param name="UserID">操作者ID</param>
        /// <returns>1成功</returns>
        public int SetAdmin(int GroupUserID, int GroupID, int UserID)
        {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            SqlTransaction TF = CN.BeginTransaction();
            try
            {
                // The subquery yields this GroupID only when NT_UserGroup has a row pairing it
                // with the operator UserID. Otherwise it yields no value and no member row is
                // updated. For example, with operator 5 and group 9, the update applies only if
                // group 9's row has UserID 5.
                string Sql = "Update [NT_GroupMember] Set [Grade]=" + (int)EnumGroupGrade.Admin + " Where [UserID]=" + GroupUserID + " And [GroupID]=(Select [GroupID] From [NT_UserGroup] Where [GroupID]=" + GroupID + " And [UserID]=" + UserID + ")";
                DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                // Result comes from Notify, not from the update's row count. The notice is sent
                // from the operator to the member, with the group as its correspondent id.
                int Result = Notify(TF, EnumNotifyType.SetAdmin, UserID, GroupUserID, "成为了群管理员", new int[] { GroupID });
                TF.Commit();
                return Result;
            }
            catch (SqlException SE)
            {
                TF.Rollback();
                throw SE;
            }
            finally { if (CN.State == ConnectionState.Open) CN.Close(); }
        }
        /// <summary>
        /// 取消协助管理员
        /// </summary>
        /// <param name="GroupUserID">成员ID</param>
        /// <param name="GroupID">群ID</param>
        /// <param name="UserID">操作者ID</param>
        /// <returns>1成功</returns>
        public int DelAdmin(int GroupUserID, int GroupID, int UserID)
        {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            SqlTransaction TF = CN.BeginTransaction();
            try
            {
                // This applies the same owner check as SetAdmin, through the NT_UserGroup
                // subquery.
                string Sql = "Update [NT_GroupMember] Set [Grade]=" + (int)EnumGroupGrade.User + " Where [UserID]=" + GroupUserID + " And [GroupID]=(Select [GroupID] From [NT_UserGroup] Where [GroupID]=" + GroupID + " And [UserID]=" + UserID + ")";
                DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                // This deletes only the admin notice that this operator sent to this member for
                // this group.
                Sql = string.Concat("Delete From [NT_Notice] Where [Receiver]=", GroupUserID, " And [MsgType]=", (int)EnumNotifyType.SetAdmin, " And [Correspond]=", GroupID, " And [Sender]=", UserID);
                // The returned count is the number of notices deleted, not the number of grade
                // rows changed, so it can be 0 even when the grade was reset.
                int Result = DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                TF.Commit();
                return Result;
            }
            catch (SqlException SE)
            {
                TF.Rollback();
                throw SE;
            }
            finally { if (CN.State == ConnectionState.Open) CN.Close(); }
        }
        /// <summary>
        /// 退出群
        /// </summary>
        /// <param name="UserID">会员ID</param>
        /// <param name="GroupID">群ID</param>
        /// <returns>1成功</returns>
        public int QuitGroup(int UserID, int GroupID)
        {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            SqlTransaction TF = CN.BeginTransaction();
            try
            {
                // This drops the user's own admin grade back to User. There is no owner subquery
                // here, and the user stays a member of the group.
                string Sql = "Update [NT_GroupMember] Set [Grade]=" + (int)EnumGroupGrade.User + " Where [UserID]=" + UserID + " And [GroupID]=" + GroupID;
                DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                // This deletes admin-grant notices the user received for this group from any
                // sender, and the method returns that count.
                Sql = string.Concat("Delete From [NT_Notice] Where [MsgType]=", (int)EnumNotifyType.SetAdmin, " And [Correspond]=", GroupID, " And [Receiver]=", UserID);
                int Result = DbHelper.ExecuteNonQuery(TF, CommandType.Text, Sql);
                TF.Commit();
                return Result;
            }
            catch (SqlException SE)
            {
                TF.Rollback();
                throw SE;
            }
            finally { if (CN.State == ConnectionState.Open) CN.Close(); }
        }
        /// <summary>
        /// 取得小队成员分级列表
        /// </summary>
        /// <param name="Grade">级别:0成员列表不包含黑名单,1邀请的成员,2群管理员,3黑名单</param>
        /// <param name="GroupID">群ID</param>
        /// <returns></returns>
        public DataTable GroupMemberGradeList(int Grade, int GroupID)
        {
            string Sql = "";
            // Each case selects different columns, so callers must read the table according to the
            // Grade they passed.
            switch (Grade)
            {
                case 0:
                    // The literal 3 excludes rows with grade value 3. The inner join to
                    // NT_Dict_Area drops any user whose Province has no matching area row, and the
                    // same holds for every case.
                    Sql = "Select a.[UserID],a.[Grade],b.[UserName],c.[Name] From [NT_GroupMember] As a Inner Join NT_User As b On a.[UserID]=b.[UserID] Inner Join [NT_Dict_Area] As c On b.[Province]=c.[ID] Where a.[GroupID]=" + GroupID + " And a.[Grade]<>3 Order By a.[Grade] Asc";
                    break;
                case 1:
                    // This lists pending invitations (Response=0) for the group and returns the
                    // invitee's JoinUserID with no Grade column.
                    Sql = "Select a.[JoinUserID],b.[UserName],c.[Name] From [NT_GroupInvite] As a Inner Join [NT_User] As b On a.[JoinUserID]=b.[UserID]Inner Join [NT_Dict_Area] As c On b.[Province]=c.[ID] Where a.[Response]=0 And a.[GroupID]=" + GroupID;
                    break;
                case 2:
                    // This lists captains and admins together, ordered by ascending grade value.
                    Sql = "Select a.[UserID],a.[Grade],b.[UserName],c.[Name] From [NT_GroupMember] As a Inner Join NT_User As b On a.[UserID]=b.[UserID] Inner Join [NT_Dict_Area] As c On b.[Province]=c.[ID] Where a.[GroupID]=" + GroupID + " And (a.[Grade]=" + (int)EnumGroupGrade.groupcaptain + " Or a.[Grade]=" + (int)EnumGroupGrade.Admin + ") Order By a.[Grade] Asc";
                    break;
                case 3:
                    // Blacklisted rows are ordered by row ID, descending, so the most recently
                    // inserted rows come first.
                    Sql = "Select a.[UserID],a.[Grade],b.[UserName],c.[Name] From [NT_GroupMember] As a Inner Join [NT_User] As b On a.[UserID]=b.[UserID] Inner Join [NT_Dict_Area] As c On b.[Province]=c.[ID] Where a.[GroupID]=" + GroupID + " And a.[Grade]=" + (int)EnumGroupGrade.Blacklist + " Order By a.[ID] Desc";
                    break;
                default:
                    break;
            }
            return DbHelper.ExecuteTable(CommandType.Text, Sql);
        }
        /// <summary>
        /// 最新的群成员信息
        /// </summary>
        /// <param name="GroupID">群ID</param>
        /// <returns></returns>
        public DataTable Top6GroupMemberList(int GroupID)
        {
            // The newest six members, newest join first. The left join keeps members without a
            // portrait (FilePath is null), and a photo matches only if it is not locked.
            string Sql = "Select Top 6 a.[UserID],b.[UserName],c.[FilePath] From [NT_GroupMember] As a Inner Join [NT_User] As b On a.[UserID]=b.[UserID] Left Join [Nt_Photo] As c On b.[Portrait]=c.[PhotoID] And c.[IsLock]=0 Where a.[GroupID]=" + GroupID + " Order By [JoinTime] Desc";
            return DbHelper.ExecuteTable(CommandType.Text, Sql);
        }
        /// <summary>
        /// 是否属于小队成员
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <param name="GroupID">GroupID</param>
        /// <returns>是否属于小队成员</returns>
        public bool IsGroupMember(int UserID, int GroupID)
        {
            bool Result = false;
            // A UserID of 0 returns false without querying the database.
            if (UserID == 0) return Result;
            // Blacklisted rows are not counted, so a blacklisted user is reported as not a member.
            string Sql = "Select Count([ID]) From [NT_GroupMember] Where [GroupID]=" + GroupID + " And [UserID]=" + UserID + " And [Grade]<>" + (int)EnumGroupGrade.Blacklist + "";
            int Count = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, Sql));
            if (Count > 0) Result = true;
            return Result;
        }
        /// <summary>
        /// 是否是小队管理员
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <param name="GroupID">GroupID</param>
        /// <returns>是否是小队管理员</returns>
        public bool IsGroupAdmin(int UserID, int GroupID)
        {
            bool Result = false;
            // Only the Admin grade matches, so a captain or an ordinary member returns false.
            string Sql = "Select Count([ID]) From [NT_GroupMember] Where [GroupID]=" + GroupID + " And [UserID]=" + UserID + " And [Grade]=" + (int)EnumGroupGrade.Admin + "";
            int Count = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, Sql));
            if (Count > 0) Result = true;
            return Result;
        }
        /// <summary>
        /// 得到小队邀请
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <returns></returns>
        public DataTable getGroupRequest(int UserID)
        {
            // This lists invitations still pending (Response=0) that are addressed to UserID
            // through JoinUserID. Each row carries the group's name and portrait, the postscript,
            // the inviter's UserID and UserName, and the invitation row ID.
            string Sql = "Select a.GroupID,a.GroupName,a.Portrait,b.Postscript,b.UserID,b.ID,c.UserName " +
                "From NT_UserGroup as a inner Join NT_GroupInvite as b on a.GroupID=b.GroupID " +
                "inner Join NT_User as c on b.UserID=c.UserID Where b.Response=0 And b.JoinUserID=" + UserID;
            return DbHelper.ExecuteTable(CommandType.Text, Sql);
        }
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public GroupMemberInfo Info(int ID)
        {
            // If no row has this ID, the freshly constructed object is returned with its default
            // values.
            GroupMemberInfo Info = new GroupMemberInfo();
            string Sql = "Select [ID],[GroupID],[UserID],[JoinTime],[Grade] From [NT_GroupMember] Where [ID]=" + ID;
            IDataReader IR = DbHelper.ExecuteReader(CommandType.Text, Sql);
            if (IR.Read())
            {
                // Each column is converted through its string form, so a DBNull would become an
                // empty string before conversion.
                Info.ID = Convert.ToInt32(IR["ID"].ToString());
                Info.GroupID = Convert.ToInt32(IR["GroupID"].ToString());
                Info.UserID = Convert.ToInt32(IR["UserID"].ToString());
                Info.JoinTime = Convert.ToDateTime(IR["JoinTime"].ToString());
                Info.Grade = (EnumGroupGrade)Convert.ToInt32(IR["Grade"].ToString());
            }
            IR.Close();
            return Info;
        }
        #endregion

        #region 私有方法
        private SqlParameter[] getParameters(GroupMemberInfo Info)
        {
            // The sizes are byte lengths: Int takes 4 and DateTime takes 8. Positions 0 to 4 are
            // filled by index below, so the order of this array must not change.
            SqlParameter[] Parms ={ new SqlParameter("@ID",SqlDbType.Int,4),
            new SqlParameter("@GroupID",SqlDbType.Int,4),
            new SqlParameter("@UserID",SqlDbType.Int,4),
            new SqlParameter("@JoinTime",SqlDbType.DateTime,8),
            new SqlParameter("@Grade",SqlDbType.Int,4)
                                   };
            Parms[0].Value = Info.ID;
            Parms[1].Value = Info.GroupID;
            Parms[2].Value = Info.UserID;
            Parms[3].Value = Info.JoinTime;
            // Grade is stored as its integer enum value.
            Parms[4].Value = (int)Info.Grade;
            return Parms;
        }
        #endregion
    }
}

/*
 * Reads and writes votes in NT_Vote. Add and Del each open their own connection and transaction,
 * so that the vote row changes together with its user log entry, or together with its option,
 * participation, comment and DisVote rows, or not at all. On a SqlException they roll back and
 * rethrow. The other methods each run one statement through DbHelper with no transaction: a
 * counter increment, a count, a one-row read into VoteInfo, and several Top-N list queries. Those
 * list queries join the creator from NT_User and share the ListFields column list. getParameters
 * builds the insert parameters and fills defaults for a missing title, intro or time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 投票 (NT_Vote)。选项、评论、参与与不感兴趣见 VoteOption、VoteComm、ToVote、DisVote
    /// </summary>
    public class Vote : DbBase, IVote
    {
        /// <summary>
        /// 投票列表共用的字段 (a = NT_Vote, b = 发起人)
        /// </summary>
        private const string ListFields = "a.ID,a.UserID,a.Title,a.Intro,a.Mode,a.IsFriend,a.AddTime,a.EndTime,a.JCnt,a.Vcnt,b.UserName";

        #region IVote 成员

        /// <summary>
        /// 发起投票，返回新投票的 ID
        /// </summary>
        public int Add(VoteInfo Info)
        {
            // The insert and the UserLog entry share one transaction on this connection, so a
            // failing log write also undoes the new vote row.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // JCnt comes from Info but Vcnt always starts at 0; the trailing Select
                    // @@IDENTITY returns the last identity value generated in this session, which
                    // ExecuteScalar hands back as the new vote ID.
                    string cmdText = "Insert Into [NT_Vote]([UserID],[Title],[Intro],[Mode],[IsFriend],[AddTime],[EndTime],[JCnt],[Vcnt]) Values(@UserID,@Title,@Intro,@Mode,@IsFriend,@AddTime,@EndTime,@JCnt,0);Select @@IDENTITY";
                    int ID = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, cmdText, getParameters(Info)));
                    // The log entry carries the new ID, so it can only be written after the insert
                    // has produced that ID.
                    UserLog(trans, EnumUserAction.UserCreateVote, Info.UserID, "添加了一个投票", ID);
                    trans.Commit();
                    return ID;
                }
                catch (SqlException)
                {
                    // Rollback undoes the insert and any log row written so far, and the same
                    // exception then propagates to the caller.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 发起人删除自己的投票及其选项、参与、评论；不是发起人时返回 0
        /// </summary>
        public int Del(int VoteID, int UserID)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // One parameter array serves all five statements; @UserID only matters to the
                    // first delete, while the later ones filter on @VoteID alone.
                    SqlParameter[] parameters = { new SqlParameter("@VoteID", VoteID), new SqlParameter("@UserID", UserID) };
                    // Matching on both ID and UserID makes the ownership check part of the delete
                    // itself: a caller who is not the creator, or a VoteID that does not exist,
                    // gets 0 rows.
                    int i = DbHelper.ExecuteNonQuery(trans, CommandType.Text, "Delete From [NT_Vote] Where [ID]=@VoteID And [UserID]=@UserID", parameters);
                    // Dependent rows are removed only when the vote row itself was deleted, so a
                    // non-owner cannot wipe another vote's options, participations, comments or
                    // DisVote rows.
                    if (i > 0)
                    {
                        DbHelper.ExecuteNonQuery(trans, CommandType.Text, "Delete From [NT_VoteOption] Where [VoteID]=@VoteID", parameters);
                        DbHelper.ExecuteNonQuery(trans, CommandType.Text, "Delete From [NT_ToVote] Where [VoteID]=@VoteID", parameters);
                        DbHelper.ExecuteNonQuery(trans, CommandType.Text, "Delete From [NT_VoteComm] Where [VoteID]=@VoteID", parameters);
                        DbHelper.ExecuteNonQuery(trans, CommandType.Text, "Delete From [NT_DisVote] Where [VoteID]=@VoteID", parameters);
                    }
                    // Commit runs even when nothing was deleted; the returned count comes from the
                    // NT_Vote delete only, not from the dependent deletes.
                    trans.Commit();
                    return i;
                }
                catch (SqlException)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 参与人数加 1
        /// </summary>
        public int AddJCnt(int ID)
        {
            // The increment happens inside a single UPDATE, so no separate read is needed; the
            // result is the affected row count, 0 when no vote has this ID.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_Vote] Set [JCnt]=[JCnt]+1 Where [ID]=@ID", new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// 用户发起的投票数
        /// </summary>
        public int MyAddCnt(int UserID)
        {
            // Count yields 0 rather than null when the user has no votes, so Convert.ToInt32
            // always gets a number here.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, "Select Count([ID]) From [NT_Vote] Where [UserID]=@UserID", new SqlParameter("@UserID", UserID)));
        }

        /// <summary>
        /// 一个投票；没有时返回 ID 为 0 的空实体
        /// </summary>
        public VoteInfo Info(int ID)
        {
            VoteInfo Info = new VoteInfo();
            string cmdText = "Select [ID],[UserID],[Title],[Intro],[Mode],[IsFriend],[AddTime],[EndTime],[JCnt],[Vcnt] From [NT_Vote] Where [ID]=@ID";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, new SqlParameter("@ID", ID)))
            {
                // Only the first row is mapped; when nothing matches, every property keeps its
                // default.
                if (dr.Read())
                {
                    Info.ID = Convert.ToInt32(dr["ID"]);
                    Info.UserID = Convert.ToInt32(dr["UserID"]);
                    // ToString turns a DBNull Title or Intro into an empty string, whereas the
                    // Convert calls on the other columns throw on DBNull, so those columns must
                    // hold values.
                    Info.Title = dr["Title"].ToString();
                    Info.Intro = dr["Intro"].ToString();
                    Info.Mode = Convert.ToInt32(dr["Mode"]);
                    Info.IsFriend = Convert.ToInt32(dr["IsFriend"]);
                    Info.AddTime = Convert.ToDateTime(dr["AddTime"]);
                    Info.EndTime = Convert.ToDateTime(dr["EndTime"]);
                    Info.JCnt = Convert.ToInt32(dr["JCnt"]);
                    Info.VCnt = Convert.ToInt32(dr["Vcnt"]);
                }
            }
            return Info;
        }

        /// <summary>
        /// 好友新发起的投票，不含自己已参与或标为不感兴趣的
        /// </summary>
        public DataTable FriendNewVoteList(int Num, int UserID)
        {
            // Num is spliced into the text as Top's row limit, so 0 returns an empty table.
            // Creators must be in the user's NT_Friend list, and the two Not In filters drop votes
            // already joined or dismissed; the newest ID comes first.
            string cmdText = "Select Top " + Num + " " + ListFields + " From [NT_Vote] a Inner Join [NT_User] b On a.UserID=b.UserID"
                + " Where a.UserID In (Select FriendID From [NT_Friend] Where UserID=@UserID)"
                + " And a.ID Not In (Select VoteID From [NT_ToVote] Where UserID=@UserID)"
                + " And a.ID Not In (Select VoteID From [NT_DisVote] Where UserID=@UserID)"
                + " Order By a.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID));
        }

        /// <summary>
        /// 好友最近参与的投票；FriendID/FriendName 为参与的好友
        /// </summary>
        public DataTable FriendNewJoinVoteList(int Num, int UserID)
        {
            // Rows start from NT_ToVote, so a vote joined by two friends appears twice with
            // different FriendID values. b is the vote's creator, c the friend who took part, and
            // ordering by t.ID puts the latest participations first.
            string cmdText = "Select Top " + Num + " " + ListFields + ",t.UserID As FriendID,c.UserName As FriendName From [NT_ToVote] t"
                + " Inner Join [NT_Vote] a On t.VoteID=a.ID Inner Join [NT_User] b On a.UserID=b.UserID Inner Join [NT_User] c On t.UserID=c.UserID"
                + " Where t.UserID In (Select FriendID From [NT_Friend] Where UserID=@UserID)"
                + " Order By t.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID));
        }

        /// <summary>
        /// 参与人数最多的投票
        /// </summary>
        public DataTable HotVote(int Num)
        {
            // Ties on JCnt fall back to the higher ID, so with JCnt 5 on votes 3 and 9, vote 9
            // ranks first; the query needs no parameters.
            string cmdText = "Select Top " + Num + " " + ListFields + " From [NT_Vote] a Inner Join [NT_User] b On a.UserID=b.UserID"
                + " Order By a.JCnt Desc,a.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, null);
        }

        /// <summary>
        /// 用户发起的投票
        /// </summary>
        public DataTable MyAddVote(int Num, int UserID)
        {
            // The inner join drops votes whose creator has no NT_User row, so this list can be
            // shorter than the count from MyAddCnt.
            string cmdText = "Select Top " + Num + " " + ListFields + " From [NT_Vote] a Inner Join [NT_User] b On a.UserID=b.UserID"
                + " Where a.UserID=@UserID Order By a.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID));
        }

        /// <summary>
        /// 用户发起的其他投票 (不含 VoteID)
        /// </summary>
        public DataTable MyAddVote(int Num, int UserID, int VoteID)
        {
            // Used to list a creator's other votes beside the one shown: with VoteID 12 and Num 5
            // it returns up to five of the user's votes other than 12, newest first.
            string cmdText = "Select Top " + Num + " " + ListFields + " From [NT_Vote] a Inner Join [NT_User] b On a.UserID=b.UserID"
                + " Where a.UserID=@UserID And a.ID<>@VoteID Order By a.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID), new SqlParameter("@VoteID", VoteID));
        }

        /// <summary>
        /// 用户参与的投票
        /// </summary>
        public DataTable MyJoinVote(int Num, int UserID)
        {
            // Ordered by the participation row ID, so the vote joined most recently comes first,
            // whatever its creation time.
            string cmdText = "Select Top " + Num + " " + ListFields + " From [NT_ToVote] t"
                + " Inner Join [NT_Vote] a On t.VoteID=a.ID Inner Join [NT_User] b On a.UserID=b.UserID"
                + " Where t.UserID=@UserID Order By t.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID));
        }

        /// <summary>
        /// 好友对该投票的参与 (NT_ToVote 行；PID 为评论回复所挂的参与 ID)
        /// </summary>
        public DataTable FriendVote(int UserID, int VoteID)
        {
            // t.ID is selected twice, the second time as PID. The Left Join keeps participants who
            // have no portrait or whose portrait photo is locked, and FilePath is null for them.
            string cmdText = "Select t.ID,t.ID As PID,t.UserID,t.VoteID,t.OptionID,t.Content,b.UserName,c.FilePath From [NT_ToVote] t"
                + " Inner Join [NT_User] b On t.UserID=b.UserID Left Join [NT_Photo] c On b.Portrait=c.PhotoID And c.IsLock=0"
                + " Where t.VoteID=@VoteID And t.UserID In (Select FriendID From [NT_Friend] Where UserID=@UserID)"
                + " Order By t.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID), new SqlParameter("@VoteID", VoteID));
        }

        /// <summary>
        /// 非好友 (也不是自己) 对该投票的参与
        /// </summary>
        public DataTable OtherVote(int UserID, int VoteID)
        {
            // t.UserID<>@UserID leaves out the viewer's own participation and Not In leaves out
            // friends, so this returns the participants that FriendVote does not cover, apart from
            // the viewer.
            string cmdText = "Select t.ID,t.ID As PID,t.UserID,t.VoteID,t.OptionID,t.Content,b.UserName,c.FilePath From [NT_ToVote] t"
                + " Inner Join [NT_User] b On t.UserID=b.UserID Left Join [NT_Photo] c On b.Portrait=c.PhotoID And c.IsLock=0"
                + " Where t.VoteID=@VoteID And t.UserID<>@UserID And t.UserID Not In (Select FriendID From [NT_Friend] Where UserID=@UserID)"
                + " Order By t.ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID), new SqlParameter("@VoteID", VoteID));
        }

        #endregion

        #region 参数
        /// <summary>
        /// The assignments below index this array by position, so adding a column means keeping the
        /// declaration order, the assignments and the Insert text aligned.
        /// </summary>
        private SqlParameter[] getParameters(VoteInfo Info)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@UserID", SqlDbType.Int, 4),
                new SqlParameter("@Title", SqlDbType.NVarChar, 100),
                new SqlParameter("@Intro", SqlDbType.NVarChar, 1000),
                new SqlParameter("@Mode", SqlDbType.Int, 4),
                new SqlParameter("@IsFriend", SqlDbType.Int, 4),
                new SqlParameter("@AddTime", SqlDbType.DateTime, 8),
                new SqlParameter("@EndTime", SqlDbType.DateTime, 8),
                new SqlParameter("@JCnt", SqlDbType.Int, 4)};
            parameters[0].Value = Info.UserID;
            // Null Title and Intro become empty strings, so the insert never sends null for these
            // two columns.
            parameters[1].Value = Info.Title ?? string.Empty;
            parameters[2].Value = Info.Intro ?? string.Empty;
            parameters[3].Value = Info.Mode;
            parameters[4].Value = Info.IsFriend;
            // An unset AddTime (DateTime.MinValue, the default) becomes the local time of the
            // machine running this code; MinValue itself lies below the 1753 start of SQL
            // datetime's range.
            parameters[5].Value = Info.AddTime == DateTime.MinValue ? DateTime.Now : Info.AddTime;
            // An unset EndTime becomes 1 January 3000, a far-future date, so an open-ended vote
            // still gets a storable end time.
            parameters[6].Value = Info.EndTime == DateTime.MinValue ? new DateTime(3000, 1, 1) : Info.EndTime;
            parameters[7].Value = Info.JCnt;
            return parameters;
        }
        #endregion
    }
}

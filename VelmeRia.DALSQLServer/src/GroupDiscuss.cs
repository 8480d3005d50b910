/*
 * Reads and writes group discussion rows in the NT_GroupDiscuss table, where a row with
 * BelongTopic 0 is a topic and a reply carries its topic's ID in BelongTopic. Posting, replying
 * and the two deletes open their own connection and transaction, write the discussion rows
 * together with a user log entry (and for replies a notification) inside it, and call
 * User.updateinte only after Commit. Info loads one row by ID and is called before the writes in
 * deletes and replies to decide what to change and whom to notify. Lock, UnLock, Top, UnTop and
 * Edit are single updates run without a transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 群组主题数据访问类
	/// </summary>
	public class GroupDiscuss:DbBase,IGroupDiscuss
	{
        #region 发表主题

        /// <summary>
        /// 发表主题
        /// </summary>
        public int Add(GroupDiscussInfo Info)
        {
            // The connection is closed in the finally block whether the insert succeeds or fails.
            SqlConnection sqlCnn = new SqlConnection(DBConfig.CnString);
            sqlCnn.Open();
            SqlTransaction sqlTran = sqlCnn.BeginTransaction();
            try
            {
                // The parameter array holds twenty entries, while the insert names only twelve of
                // them.
                SqlParameter[] parameters = this.getParameters(Info);
                string strSql = "Insert Into " +
                                "[NT_GroupDiscuss]([GroupID],[UserID],[Topic],[Content],[DiscussType],[BelongTopic],[PostTime],[PostIP],[Replys],[State],[TopNum],[SeriesNum])" +
                                "Values(@GroupID,@UserID,@Topic,@Content,@DiscussType,@BelongTopic,@PostTime,@PostIP,@Replys,@State,@TopNum,@SeriesNum)Select @@IDENTITY";
                // The trailing Select @@IDENTITY makes ExecuteScalar return the new row's
                // identity, which becomes the CorrespondInfo of the log entry written next.
                int SeriesID = Convert.ToInt32(DbHelper.ExecuteScalar(sqlTran, CommandType.Text, strSql, parameters));

                // The log write takes sqlTran, so the topic row and its log row are committed or
                // rolled back together; the method returns this log result, not the new topic ID.
                int retval = this.UserLog(sqlTran, EnumUserAction.PublishNewForumArticle, Info.UserID, "发布了新主题", SeriesID);

                sqlTran.Commit();

                //群组积分
                User user = new User();
                // Runs after Commit, so the topic and log rows are already stored when points are
                // updated.
                user.updateinte(Info.UserID, 2, 0, 0, "群组发表主题");

                return retval;

            }
            catch (SqlException e)
            {
                sqlTran.Rollback();
                // The transaction is rolled back and the exception is rethrown; the finally block
                // still closes the connection.
                throw e;
            }
            finally
            {
                if (sqlCnn.State == ConnectionState.Open)
                    sqlCnn.Close();
            }
        }

        #endregion

        #region 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        public int Edit(string Content, int UserID,int ID)
        {
            // Sizes cap the values: Content at 4000 characters and LastModifyIP at 15.
            SqlParameter[] parameters = {
                                         new SqlParameter("@Content",SqlDbType.NVarChar,4000),
                                         new SqlParameter("@UserID",SqlDbType.Int,4),
                                         new SqlParameter("@ID",SqlDbType.Int,4),
                                         new SqlParameter("@LastModifyTime",SqlDbType.DateTime,8),
                                         new SqlParameter("@LastModifyIP",SqlDbType.VarChar,15)
                            };
            parameters[0].Value = Content;
            parameters[1].Value = UserID;
            parameters[2].Value = ID;
            // The modify time and IP are taken on the server side at the moment of the call, not
            // from the caller.
            parameters[3].Value = DateTime.Now;
            parameters[4].Value = Public.GetClientIP();
            // The UserID condition means a user can only edit their own row; a wrong ID/UserID
            // pair updates nothing and returns 0.
            string strSql = "Update [NT_GroupDiscuss] Set [Content]=@Content,[LastModifyTime]=@LastModifyTime,[LastModifyIP]=@LastModifyIP Where [ID]=@ID And [UserID]=@UserID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters);
        }

        #endregion

        #region 删除
        /// <summary>
        ///  删除(后台)
        /// </summary>
        public int Del(int ID)
        {
            // Administrative delete: no user check, and the log entry is written with user 0.
            SqlConnection sqlCnn = new SqlConnection(DBConfig.CnString);
            sqlCnn.Open();
            SqlTransaction sqlTran = sqlCnn.BeginTransaction();
            try
            {
                //检索主题
                VelmeRia.Model.GroupDiscussInfo discussInfo = new GroupDiscussInfo();
                GroupDiscuss myBll = new GroupDiscuss();
                // Info reads through DbHelper without sqlTran; if no row has this ID it returns a
                // new, unfilled GroupDiscussInfo.
                discussInfo = myBll.Info(ID);

                //写入日志
                int retval = UserLog(sqlTran, EnumUserAction.DelMyReply, 0, "删除回复", ID);
                //锁定对应的userlog
                string strSql = "Update [NT_UserLog] Set [IsLock]=" + (int)EnumIsLock.Yes + " Where ([CorrespondInfo]=" + ID + " And ([ActionType]=" + (int)EnumUserAction.PublishNewForumArticle + " Or [ActionType]=" + (int)EnumUserAction.ReplyToAUser + " Or [ActionType]=" + (int)EnumUserAction.DelMyTopic + "  Or [ActionType]=" + (int)EnumUserAction.DelMyReply + "))";
                // Locks every log row for this ID whose action is publish, reply, delete topic or
                // delete reply, so the log entries of the removed item are all flagged together.
                DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strSql);

                //启用替罪羊作为标记，以避免把回复也删除掉
                if (ID == discussInfo.BelongTopic)
                    strSql = "Delete From [NT_GroupDiscuss] " + " Where [BelongTopic]=" + ID;
                else
                    strSql = "Update [NT_GroupDiscuss] Set [State]=3 Where [ID]=" + ID;
                // When the row's BelongTopic equals its own ID, all rows whose BelongTopic is that
                // ID are deleted; otherwise only this row is marked State 3, leaving any rows
                // under it in place.
                DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strSql);


                sqlTran.Commit();
                // Returns the log write's result, not the number of discussion rows changed.
                return retval;
            }
            catch (SqlException e)
            {
                sqlTran.Rollback();
                throw e;
            }
            finally
            {
                if (sqlCnn.State == ConnectionState.Open)
                    sqlCnn.Close();
            }
        }

        /// <summary>
	    /// 删除(前台)
	    /// </summary>
	    public int Del(int ID,int UserID)
		{
            // Front-end delete: every change is restricted to rows owned by UserID.
            SqlConnection sqlCnn = new SqlConnection(DBConfig.CnString);
            sqlCnn.Open();
            SqlTransaction sqlTran = sqlCnn.BeginTransaction();
            try
            {
                //检索主题
                VelmeRia.Model.GroupDiscussInfo discussInfo = new GroupDiscussInfo();
                GroupDiscuss myBll = new GroupDiscuss();
                discussInfo = myBll.Info(ID);

                //只有对象是自己的主题或回复
                string strSql = "";
                int retval = 0;
                bool isTopic = false;//是否为删除主题
                // BelongTopic 0 marks a topic; a topic row is removed outright, while a reply is
                // kept and only set to State 3.
                if (discussInfo.BelongTopic == 0)
                {
                    isTopic = true;
                    strSql = "Delete From [NT_GroupDiscuss] " + " Where [ID]=" + ID + " And [UserID]=" + UserID;
                }
                else
                    strSql = "Update [NT_GroupDiscuss] Set [State]=3 Where [ID]=" + ID + " And [UserID]=" + UserID;

                // retval is the number of rows affected; it is 0 when the row does not exist or
                // belongs to another user.
                retval = DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strSql);

                // When nothing was deleted or marked, no log is written, no log rows are locked
                // and no points are taken below.
                if (retval > 0)
                {
                    // From here retval is replaced by the log write's result, and that value is
                    // what the points check after Commit tests.
                    if (isTopic)
                        retval = UserLog(sqlTran, EnumUserAction.DelMyTopic, UserID, "删除主题", ID);
                    else
                        retval = UserLog(sqlTran, EnumUserAction.DelMyReply, UserID, "删除回复", ID);
                    //锁定对应的userlog
                    strSql = "Update [NT_UserLog] Set [IsLock]=" + (int)EnumIsLock.Yes + " Where ([CorrespondInfo]=" + ID + " And ([ActionType]=" + (int)EnumUserAction.PublishNewForumArticle + " Or [ActionType]=" + (int)EnumUserAction.ReplyToAUser + " Or [ActionType]=" + (int)EnumUserAction.DelMyTopic + " Or [ActionType]=" + (int)EnumUserAction.DelMyReply + "))";
                    // Same log locking as in the administrative delete, limited to this ID.
                    DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strSql);

                    //只有删除主题及下面的回复
                    if (isTopic)
                    {
                        // The topic row itself was deleted above; this removes its replies, which
                        // point at it through BelongTopic.
                        strSql = "Delete From [NT_GroupDiscuss] " + "Where [BelongTopic]=" + ID;
                        DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strSql);
                    }
                }

                // Commit happens even when nothing matched, in which case the transaction simply
                // contains no changes.
                sqlTran.Commit();

                //群组积分
                User user = new User();
                // Runs after the commit, only when a topic was deleted.
                if (isTopic && retval > 0)
                    user.updateinte(UserID, 2, 0, 1, "删除主题");

                // Returns 0 when nothing was changed, otherwise the log write's result.
                return retval;
            }
            catch (SqlException e)
            {
                sqlTran.Rollback();
                throw e;
            }
            finally
            {
                if (sqlCnn.State == ConnectionState.Open)
                    sqlCnn.Close();
            }
		}

        #endregion

        #region 发表回复

        /// <summary>
        /// 发表回复
        /// </summary>
        public int Replay(GroupDiscussInfo Info)
        {
            SqlConnection sqlCnn = new SqlConnection(DBConfig.CnString);
            sqlCnn.Open();
            SqlTransaction sqlTran = sqlCnn.BeginTransaction();
            try
            {
                // The topic is loaded first so its author can be compared with the replier; it is
                // read without sqlTran.
                GroupDiscussInfo discussInfo = this.Info(Info.BelongTopic);
                // The reply's own Info supplies both the insert values and, in the next update,
                // the topic's LastPostTime, LastPostIP and BelongTopic.
                SqlParameter[] parameters = this.getParameters(Info);
                string strSql = "Insert Into " +
                                "[NT_GroupDiscuss]([GroupID],[Topic],[UserID],[Content],[DiscussType],[BelongTopic],[PostTime],[PostIP],[SeriesNum],[Replys],[State],[ReplyTack])" +
                                "Values(@GroupID,@Topic,@UserID,@Content,@DiscussType,@BelongTopic,@PostTime,@PostIP,@SeriesNum,@Replys,@State,@ReplyTack)Select @@IDENTITY";
                // Unlike Add, the insert runs as a non-query, so the new reply's ID is not read
                // back.
                DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strSql, parameters);

                // Updates the topic row (ID = BelongTopic): records the replier as LastPoster and
                // adds one to Replys, so the count tracks inserted replies.
                strSql = "Update [NT_GroupDiscuss] Set [LastPostTime]=@LastPostTime,[LastPostIP]=@LastPostIP,[LastPoster]=@UserID,[Replys]=[Replys]+1 Where ID=@BelongTopic";
                DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strSql, parameters);

                //通知主题
                if (discussInfo.UserID != Info.UserID)
                    Notify(sqlTran, EnumNotifyType.GotAReplyOfYourTopic, Info.UserID, discussInfo.UserID, "回复了你的主题", Info.BelongTopic);

                //记录
                int retVal = UserLog(sqlTran, EnumUserAction.ReplyToAUser, Info.UserID, "回复了主题", Info.BelongTopic);

                sqlTran.Commit();

                //群组积分
                User user = new User();
                // Points are updated only after the reply, topic update, notification and log are
                // committed.
                user.updateinte(Info.UserID, 1, 0, 0, "回复主题");

                // Returns the log write's result.
                return retVal;
            }
            catch (SqlException e)
            {
                sqlTran.Rollback();
                throw e;
            }
            finally
            {
                if (sqlCnn.State == ConnectionState.Open)
                    sqlCnn.Close();
            }
        }

        #endregion

        #region 锁定
        /// <summary>
        /// 锁定
        /// </summary>
        public int Lock(int ID)
        {
            // Matches the topic row by ID and its reply rows by BelongTopic; rows marked deleted
            // (State 3) keep their state.
            string strSql = "Update [NT_GroupDiscuss] Set [State]=" + (int)EnumIsLock.Yes + " Where ([BelongTopic]=" + ID + " Or [ID]=" + ID + ") And [State]<>3";
            // Sets State to the numeric value of EnumIsLock.Yes on the whole thread at once and
            // returns the count of rows changed.
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql);
        }

        #endregion

        #region 解锁
        /// <summary>
        /// 解锁
        /// </summary>
        public int UnLock(int ID)
        {
            // Reverses Lock over the same rows, again leaving State 3 rows untouched.
            string strSql = "Update [NT_GroupDiscuss] Set [State]=" + (int)EnumIsLock.No + " Where ([BelongTopic]=" + ID + " Or [ID]=" + ID + ") And [State]<>3";
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql);
        }

        #endregion

        #region 置顶
        /// <summary>
        /// 置顶
        /// </summary>
        public int Top(int ID)
        {
            // Only the row with this ID is changed, so replies keep their own TopNum; returns 0 if
            // the ID does not exist.
            string strSql = "Update [NT_GroupDiscuss] Set [TopNum]=1 Where [ID]=" + ID;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql);
        }

        #endregion

        #region 取消置顶
        /// <summary>
        /// 取消置顶
        /// </summary>
        public int UnTop(int ID)
        {
            // Resets TopNum to 0 on one row.
            string strSql = "Update [NT_GroupDiscuss] Set [TopNum]=0 Where [ID]=" + ID;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql);
        }

        #endregion

        #region 取ID=第一条记录的info信息
        /// <summary>
        /// 取得信息一条具体信息
        /// </summary>
        public GroupDiscussInfo Info(int ID)
        {
            // When no row matches, this empty object is returned as is, so callers get default
            // field values instead of null.
            GroupDiscussInfo info = new GroupDiscussInfo();
            string strSql = "Select [ID],[GroupID],[UserID],[Topic],[Content],[DiscussType],[LastModifyTime],[BelongTopic],[PostTime],[PostIP],[LastPostTime],[LastPostIP],[LastPoster],[Replys],[State],[LastModifyIP],[ReplyID],[ReplyTack],[SeriesNum],[TopNum]" +
                            "From [NT_GroupDiscuss] Where [ID]=" + ID;
            // All twenty columns are read; optional ones are checked against DBNull before
            // conversion.
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, strSql);
            if (dr.Read())
            {
                // Values go through ToString before conversion, so a column without a DBNull check
                // must not be NULL: an empty string would make Convert.ToInt32 or ToDateTime throw
                // FormatException.
                info.ID = Convert.ToInt32(dr["ID"].ToString());
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                if (dr["Topic"] != System.DBNull.Value)
                    info.Topic = dr["Topic"].ToString();
                if (dr["Content"] != System.DBNull.Value)
                    info.Content = dr["Content"].ToString();
                info.DiscussType = Convert.ToInt32(dr["DiscussType"].ToString());
                if (dr["LastModifyTime"] != System.DBNull.Value)
                    info.LastModifyTime = Convert.ToDateTime(dr["LastModifyTime"].ToString());
                // BelongTopic is read without a null check; the delete methods rely on this value
                // to tell a topic (0) from a reply.
                info.BelongTopic = Convert.ToInt32(dr["BelongTopic"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != System.DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["LastPostTime"] != System.DBNull.Value)
                    info.LastPostTime = Convert.ToDateTime(dr["LastPostTime"].ToString());
                if (dr["LastPostIP"] != System.DBNull.Value)
                    info.LastPostIP = dr["LastPostIP"].ToString();
                if (dr["LastPoster"] != System.DBNull.Value)
                    info.LastPoster = Convert.ToInt32(dr["LastPoster"].ToString());
                info.Replys = Convert.ToInt32(dr["Replys"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                if (dr["LastModifyIP"] != System.DBNull.Value)
                    info.LastModifyIP = dr["LastModifyIP"].ToString();
                if (dr["ReplyID"] != System.DBNull.Value)
                    info.ReplyID = Convert.ToInt32(dr["ReplyID"].ToString());
                if (dr["ReplyTack"] != System.DBNull.Value)
                    info.ReplyTack = dr["ReplyTack"].ToString();
                // SeriesNum may be NULL, in which case the object keeps its default.
                if(dr["SeriesNum"]!=System.DBNull.Value)
                    info.SeriesNum =  Convert.ToInt32(dr["SeriesNum"].ToString());
                info.TopNum = Convert.ToInt32(dr["TopNum"].ToString());
            }
            // The reader is closed here after at most one row is read.
            dr.Close();
            return info;
        }

        #endregion

        #region 返回小组第一新主题
        /// <summary>
        /// 返回小组第一新主题
        /// </summary>
        public GroupDiscussInfo GroupNewTopic(int GroupID)
        {
            // Returns an unfilled object when the group has no topics.
            GroupDiscussInfo info = new GroupDiscussInfo();
            // Top 1 with Order By ID Desc picks the topic with the highest ID, which is the most
            // recently inserted one; replies are excluded by BelongTopic=0, but locked or pinned
            // topics are not.
            string strSql = "Select Top 1 [ID],[GroupID],[UserID],[Topic],[Content],[DiscussType],[LastModifyTime],[BelongTopic],[PostTime],[PostIP],[LastPostTime],[LastPostIP],[LastPoster],[Replys],[State],[LastModifyIP],[ReplyID],[ReplyTack],[SeriesNum],[TopNum]" +
                            "From [NT_GroupDiscuss] Where [GroupID]=" + GroupID+" And BelongTopic=0 Order By [ID] Desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, strSql);
            if (dr.Read())
            {
                // The mapping matches Info field for field, so a column change has to be made in
                // both methods.
                info.ID = Convert.ToInt32(dr["ID"].ToString());
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                if (dr["Topic"] != System.DBNull.Value)
                    info.Topic = dr["Topic"].ToString();
                if (dr["Content"] != System.DBNull.Value)
                    info.Content = dr["Content"].ToString();
                info.DiscussType = Convert.ToInt32(dr["DiscussType"].ToString());
                if (dr["LastModifyTime"] != System.DBNull.Value)
                    info.LastModifyTime = Convert.ToDateTime(dr["LastModifyTime"].ToString());
                info.BelongTopic = Convert.ToInt32(dr["BelongTopic"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != System.DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["LastPostTime"] != System.DBNull.Value)
                    info.LastPostTime = Convert.ToDateTime(dr["LastPostTime"].ToString());
                if (dr["LastPostIP"] != System.DBNull.Value)
                    info.LastPostIP = dr["LastPostIP"].ToString();
                if (dr["LastPoster"] != System.DBNull.Value)
                    info.LastPoster = Convert.ToInt32(dr["LastPoster"].ToString());
                info.Replys = Convert.ToInt32(dr["Replys"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                if (dr["LastModifyIP"] != System.DBNull.Value)
                    info.LastModifyIP = dr["LastModifyIP"].ToString();
                if (dr["ReplyID"] != System.DBNull.Value)
                    info.ReplyID = Convert.ToInt32(dr["ReplyID"].ToString());
                if (dr["ReplyTack"] != System.DBNull.Value)
                    info.ReplyTack = dr["ReplyTack"].ToString();
                if (dr["SeriesNum"] != System.DBNull.Value)
                    info.SeriesNum = Convert.ToInt32(dr["SeriesNum"].ToString());
                info.TopNum = Convert.ToInt32(dr["TopNum"].ToString());
            }
            // Only one row is read before the reader is closed.
            dr.Close();
            return info;
        }
        #endregion

        #region 取参数
        /// <summary>
        /// 取参数
        /// </summary>
        private SqlParameter[] getParameters(GroupDiscussInfo Info)
        {
            // Positions in this array are fixed: the assignments below use indexes 0 to 19 in the
            // same order, so adding or moving a parameter requires changing both lists.
            SqlParameter[] parameters = {
                                        new SqlParameter("@ID",SqlDbType.Int,4),
                                        new SqlParameter("@GroupID",SqlDbType.Int,4),
                                        new SqlParameter("@UserID",SqlDbType.Int,4),
                                        new SqlParameter("@Topic",SqlDbType.NVarChar,40),
                                        new SqlParameter("@Content",SqlDbType.NVarChar,4000),
                                        new SqlParameter("@DiscussType",SqlDbType.Int,4),
                                        new SqlParameter("@BelongTopic",SqlDbType.Int,4),
                                        new SqlParameter("@PostTime",SqlDbType.DateTime,8),
                                        new SqlParameter("@PostIP",SqlDbType.VarChar,15),
                                        new SqlParameter("@LastPostTime",SqlDbType.DateTime,8),
                                        new SqlParameter("@LastPostIP",SqlDbType.VarChar,15),
                                        new SqlParameter("@LastPoster",SqlDbType.Int,4),
                                        new SqlParameter("@Replys",SqlDbType.Int,4),
                                        new SqlParameter("@State",SqlDbType.Int,4),
                                        new SqlParameter("@LastModifyTime",SqlDbType.DateTime,8),
                                        new SqlParameter("@LastModifyIP",SqlDbType.VarChar,15),
                                        new SqlParameter("@ReplyID",SqlDbType.Int,4),
                                        new SqlParameter("@ReplyTack",SqlDbType.NVarChar,100),
                                        new SqlParameter("@SeriesNum",SqlDbType.Int,4),
                                        new SqlParameter("@TopNum",SqlDbType.Int,4)
                                        };
            // Every field of Info is copied, including ID and the Last* fields that the inserts do
            // not use.
            parameters[0].Value = Info.ID;
            parameters[1].Value = Info.GroupID;
            parameters[2].Value = Info.UserID;
            parameters[3].Value = Info.Topic;
            parameters[4].Value = Info.Content;
            parameters[5].Value = Info.DiscussType;
            parameters[6].Value = Info.BelongTopic;
            parameters[7].Value = Info.PostTime;
            parameters[8].Value = Info.PostIP;
            parameters[9].Value = Info.LastPostTime;
            parameters[10].Value = Info.LastPostIP;
            parameters[11].Value = Info.LastPoster;
            parameters[12].Value = Info.Replys;
            parameters[13].Value = Info.State;
            parameters[14].Value = Info.LastModifyTime;
            parameters[15].Value = Info.LastModifyIP;
            parameters[16].Value = Info.ReplyID;
            parameters[17].Value = Info.ReplyTack;
            parameters[18].Value = Info.SeriesNum;
            parameters[19].Value = Info.TopNum;
            // Add and Replay each use their own subset of these names; Replay's topic update uses
            // LastPostTime, LastPostIP, UserID and BelongTopic from the same array.
            return parameters;
        }

        #endregion
    }
}

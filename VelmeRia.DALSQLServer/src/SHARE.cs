/*
 * Handles shares in NT_Share and the records tied to them. Add runs inside one transaction: it
 * writes the share, a feed letter, an outbox row and a user-log entry. Both Del overloads delete
 * the share and its comments in a transaction; the first also locks related log rows, and the
 * owner-scoped one also updates points. The remaining methods are single queries for counts, photo
 * paths, comment lists and fields of a share. Points updates through User.updateinte run only
 * after commit, outside the transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Common;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// ShareInfo 数据访问层
    /// </summary>
    public class Share : DbBase, IShare
    {
        /// <summary>
        /// 增加一个分享信息
        /// </summary>
        public int Add(ShareInfo Info)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                #region 参数
                SqlParameter[] parameters = getParameters(Info);
                #endregion
                #region 分享
                string cmdText = "Insert Into [NT_Share]([UserID],[Title],[Description],[ShareType],[URL],[CaseID],[IsLock],[PostTime],[PostIP],[Comments],[Privacy],[FriendIDGroup]) Values(@UserID,@Title,@Description,@ShareType,@URL,@CaseID,@IsLock,@PostTime,@PostIP,@Comments,@Privacy,@FriendIDGroup);Select @@IDENTITY";
                // Select @@IDENTITY returns the new share's ID. That ID links the letter
                // (RelativeID), the user log and, for friend shares, the CaseID lookup.
                int ID = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, cmdText, parameters));
                #endregion
                #region 发到朋友动态
                // The feed letter reuses the share's parameters for sender, title, description,
                // time and IP. Receiver 0, LtType 1 and RelativeID set to the share ID are written
                // as literals.
                cmdText = "Insert Into [NT_Letter]([Sender],[Receiver],[Title],[Content],[PostTime],[PostIP],[TopicID],[IsReply],[LtType],[RelativeID],[isRead])Values(@UserID,0,@Title,@Description,@PostTime,@PostIP,0,0,1," + ID + ",0);Select @@IDENTITY";
                int letterid = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, cmdText, parameters));
                #endregion
                #region 发到发件箱
                // The outbox row links the sharer to the letter just created, using the letter's
                // identity value from the previous step.
                cmdText = "Insert Into [NT_Outbox]([UserID],[LetterID]) Values(" + Info.UserID + "," + letterid + ")";
                DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, null);
                #endregion
                #region 用户动态
                // Flag holds the UserLog result, and that is what Add returns, not the new share
                // ID. A ShareType outside the listed cases logs nothing and returns 0.
                int Flag = 0;
                switch (Info.ShareType)
                {
                    case EnumShareType.相册: Flag = UserLog(trans, EnumUserAction.分享相册, Info.UserID, "分享一个相册", ID); break;
                    case EnumShareType.日志: Flag = UserLog(trans, EnumUserAction.分享日志, Info.UserID, "分享一个日志", ID); break;
                    case EnumShareType.相片: Flag = UserLog(trans, EnumUserAction.分享相片, Info.UserID, "分享一个相片", ID); break;
                    case EnumShareType.视频: Flag = UserLog(trans, EnumUserAction.分享视频, Info.UserID, "分享一个视频", ID); break;
                    case EnumShareType.网页: Flag = UserLog(trans, EnumUserAction.分享网页, Info.UserID, "分享一个网页", ID); break;
                    // For friend shares, the log points at the shared friend, not the share.
                    // CaseID is re-read from the row inserted in this transaction, so the log gets
                    // the stored value.
                    case EnumShareType.好友:
                        SqlParameter p = new SqlParameter("@ID", ID);
                        string strSql = "select CaseID from NT_Share where ID=@ID";
                        int caseID = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, strSql, p));
                        Flag = UserLog(trans, EnumUserAction.分享朋友, Info.UserID, "分享一个朋友", caseID);
                        break;
                }
                #endregion
                // The commit comes before the points update, so the share stays saved even if
                // updateinte fails afterwards.
                trans.Commit();
                #region 用户积分
                User ub = new User();
                ub.updateinte(Info.UserID, 2, 0, 0, "创建了分享");
                #endregion
                return Flag;
            }

            catch (SqlException E)
            {
                trans.Rollback();
                throw E;
            }

            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// 删除一个分享信息。
        /// </summary>
        public int Del(int ID)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                #region 分享
                string cmdText = "Delete From [NT_Share] Where [ID]=" + ID + "";
                // This overload deletes by ID with no owner check and logs the action under user
                // 0.
                int Flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, null);
                #endregion
                if (Flag > 0)
                {
                    #region 用户动态
                    Flag = UserLog(trans, EnumUserAction.系统删除分享, 0, "删除分享", ID);
                    // This update locks log rows for this share's deletion and for its comments.
                    // The comment IDs come from a subquery on NT_ShareComment, so the update must
                    // run before those comments are deleted below. It also locks the 系统删除分享 entry
                    // written just above.
                    cmdText = "Update [NT_UserLog] Set [IsLock]=" + (int)EnumIsLock.锁定 + " Where ([CorrespondInfo]=" + ID + " And ([ActionType]=" + (int)EnumUserAction.系统删除分享 + " Or [ActionType]=" + (int)EnumUserAction.系统删除分享单条动态+")) Or (([CorrespondInfo] In (Select [ID] From [NT_ShareComment] Where [ShareID]=" + ID + ") And ([ActionType]=" + (int)EnumUserAction.分享评论删除 + " Or [ActionType]=" + (int)EnumUserAction.分享评论+")))";
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, null);
                    #endregion
                    #region 评论
                    cmdText = "Delete From [NT_ShareComment] Where [ShareID]=" + ID + "";
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, null);
                    #endregion
                }
                trans.Commit();
                // When no share row matched, nothing else runs and the method commits and returns
                // 0. Otherwise it returns the UserLog result.
                return Flag;
            }
            catch (SqlException E)
            {
                trans.Rollback();
                throw E;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
        /// <summary>
        /// 删除一个分享信息。
        /// </summary>
        public int Del(int ID, int UserID)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                #region 分享
                // The delete matches only when UserID owns the share, so another user's ID deletes
                // nothing and returns 0.
                string cmdText = "Delete From [NT_Share] Where [UserID]=" + UserID + " And [ID]=" + ID + "";
                int Flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, null);
                #endregion
                if (Flag > 0)
                {
                    #region 用户动态
                    Flag = UserLog(trans, EnumUserAction.系统删除分享, UserID, "删除分享", ID);
                    #endregion
                    #region 评论
                    // Comments are removed in the same transaction as the share, so a rollback
                    // keeps them together.
                    cmdText = "Delete From [NT_ShareComment] Where [ShareID]=" + ID + "";
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, null);
                    #endregion
                }
                trans.Commit();
                #region 用户积分
                User ub = new User();
                // This points update runs after commit even when no share row was deleted.
                ub.updateinte(UserID, 2, 0, 1, "删除分享");
                #endregion
                return Flag;
            }
            catch (SqlException E)
            {
                trans.Rollback();
                throw E;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
        /// <summary>
        /// 返回评论数量
        /// </summary>
        public int CommentsCount(int ID)
        {
            // This counts the live comment rows rather than reading the stored Comments column
            // that AddComments increments, so the two can differ.
            string cmdText = "Select count(id) From [NT_ShareComment] Where [ShareID]=" + ID + "";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, cmdText, null));
        }
        /// <summary>
        /// 增加评论数量
        /// </summary>
        public void AddComments(int ID)
        {
            string cmdText = "Update [NT_Share] Set [Comments]=[Comments]+1 Where [ID]=" + ID + "";
            DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, null);
        }
        /// <summary>
        /// 得到分享信息
        /// </summary>
        public ShareInfo Info(int ID)
        {
            // If the ID is not found, a default ShareInfo is returned. Columns read without a
            // DBNull check must hold values, because the empty string from DBNull would make
            // Convert.ToInt32 or Convert.ToDateTime throw.
            ShareInfo Info = new ShareInfo();
            string cmdText = "Select [ID],[UserID],[Title],[Description],[ShareType],[Url],[CaseID],[IsLock],[PostTime],[PostIP],[Comments],[Privacy],[FriendIDGroup] From [NT_Share] Where [ID]=" + ID + "";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, null);
            if (dr.Read())
            {
                Info.ID = Convert.ToInt32(dr["ID"].ToString());
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                if (dr["Title"] != DBNull.Value) Info.Title = dr["Title"].ToString();
                if (dr["Url"] != DBNull.Value) Info.Url = dr["Url"].ToString();
                if (dr["Description"] != DBNull.Value) Info.Description = dr["Description"].ToString();
                Info.FriendIDGroup = Convert.ToInt32(dr["FriendIDGroup"].ToString());
                Info.ShareType = (EnumShareType)Convert.ToInt32(dr["ShareType"].ToString());
                Info.CaseID = Convert.ToInt32(dr["CaseID"].ToString());
                if (dr["IsLock"].ToString() == "1")
                {
                    Info.IsLock = EnumIsLock.锁定;
                }
                else
                {
                    Info.IsLock = EnumIsLock.正常;
                }
                Info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value) Info.PostIP = dr["PostIP"].ToString();
                Info.Comments = Convert.ToInt32(dr["Comments"].ToString());
                Info.Privacy = (EnumPrivacy)Convert.ToInt32(dr["Privacy"].ToString());
            }
            dr.Close();
            return Info;
        }
        /// <summary>
        ///  添加分享参数列表
        /// </summary>
        private SqlParameter[] getParameters(ShareInfo Info)
        {
            // Position matters: the assignments below fill these slots by index, so @URL is index
            // 11 and @FriendIDGroup is index 12. @ID is included but not referenced by the insert
            // in Add.
            SqlParameter[] parameters ={
			                                new SqlParameter("@ID", SqlDbType.Int, 4),
			                                new SqlParameter("@UserID", SqlDbType.Int, 4),
			                                new SqlParameter("@Title", SqlDbType.NVarChar, 50),
			                                new SqlParameter("@Description", SqlDbType.NVarChar, 1000),
			                                new SqlParameter("@ShareType", SqlDbType.Int, 4),
			                                new SqlParameter("@CaseID", SqlDbType.Int, 4),
			                                new SqlParameter("@IsLock", SqlDbType.Bit),
			                                new SqlParameter("@PostTime", SqlDbType.DateTime,8),
			                                new SqlParameter("@PostIP", SqlDbType.VarChar, 15),
			                                new SqlParameter("@Comments", SqlDbType.Int, 4),
			                                new SqlParameter("@Privacy", SqlDbType.Int, 4),
			                                new SqlParameter("@URL", SqlDbType.NVarChar, 200),
                                            new SqlParameter("@FriendIDGroup", SqlDbType.NVarChar, 500)
			                            };
            parameters[0].Value = Info.ID;
            parameters[1].Value = Info.UserID;
            parameters[2].Value = Info.Title;
            parameters[3].Value = Info.Description;
            parameters[4].Value = Info.ShareType;
            parameters[5].Value = Info.CaseID;
            parameters[6].Value = Info.IsLock;
            parameters[7].Value = Info.PostTime;
            parameters[8].Value = Info.PostIP;
            parameters[9].Value = Info.Comments;
            parameters[10].Value = Info.Privacy;
            parameters[11].Value = Info.Url;
            parameters[12].Value = Info.FriendIDGroup;
            return parameters;
        }
        /// <summary>
        /// 返回相册中照片的数量
        /// </summary>
        public int AlbumCount(int ID)
        {
            SqlParameter p = new SqlParameter("@ID", ID);
            string strSql = "select count(PhotoID) from [NT_Photo] where AlbumID=@ID and isLock=0";
            // Only photos with isLock 0 are counted.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, p));
        }
        /// <summary>
        /// 返回相册封面
        /// </summary>
        public string AlbumIndexPic(int ID)
        {
            // "#0" is returned when the album has no unlocked photo. Otherwise the cover is the
            // FilePath of the unlocked photo with the highest PhotoID. The same @ID parameter
            // serves both queries.
            string indexPic = "#0";
            SqlParameter p = new SqlParameter("@ID", ID);
            string strSql = "select count(PhotoID) from [NT_Photo] where AlbumID=@ID and isLock=0";

            int i = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, p));
            if (i > 0)
            {
                strSql = "select top 1 FilePath from [NT_Photo] where AlbumID=@ID and isLock=0 order by PhotoID desc";
                indexPic = Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, strSql, p));
            }
            return indexPic;
        }
        /// <summary>
        /// 返回照片路径
        /// </summary>
        public string PhotoURL(int ID)
        {
            SqlParameter p = new SqlParameter("@ID", ID);
            string strSql = "select FilePath from [NT_Photo] where PhotoID=@ID";
            // A missing photo gives an empty string, because Convert.ToString turns the null
            // scalar into "".
            return Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, strSql, p));
        }
        /// <summary>
        /// 分享评论
        /// </summary>
        public IDataReader ShareCommentList(int ID)
        {
            SqlParameter p = new SqlParameter("@ID", ID);
            string strSql = "select * from [NT_ShareComment] where ShareID=@ID";
            // The reader is returned open; the caller reads it and closes it.
            return DbHelper.ExecuteReader(CommandType.Text, strSql, p);
        }
        /// <summary>
        /// 发表分享评论
        /// </summary>
        public void PostComment(int ID, int UserID, string Content, int isLock)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction trans = conn.BeginTransaction();
            try
            {
                SqlParameter contentParameter = new SqlParameter("@Content", SqlDbType.NVarChar);
                contentParameter.Value = Content.ToString();
                SqlParameter ipParameter = new SqlParameter("@PostIP", SqlDbType.VarChar);
                ipParameter.Value = Public.GetClientIP();
                string cmdText = "insert into NT_shareComment (ShareID,UserID,Content,PostTime,PostIP,IsLock) values (" + ID + "," + UserID + ",@Content,'" + DateTime.Now + "',@PostIP," + isLock + ")";
                // The time goes into the SQL as DateTime.Now's string form, in the current
                // culture. Content and IP are passed as parameters.
                int Flag = DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter[] { contentParameter, ipParameter });
                // The log entry is written and the transaction committed only when the insert
                // added a row. This method does not touch the share's Comments counter;
                // AddComments does that separately.
                if (Flag > 0)
                {
                    #region 用户动态
                    Flag = UserLog(trans, EnumUserAction.分享评论, UserID, "发表了分享评论", ID);
                    #endregion
                    trans.Commit();
                }
            }
            catch (SqlException) { trans.Rollback(); throw; }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
        /// <summary>
        /// 删除自己发表的评论
        /// </summary>
        public void DelComment(int ID, int Userid)
        {
            string cmdText;
            cmdText = "delete from NT_shareComment where ID=" + ID + " and UserID=" + Userid + "";
            // Both ID and UserID must match, so deleting someone else's comment affects no rows
            // and reports nothing. The stored Comments counter and the user logs are left
            // unchanged.
            DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, null);
        }
        #region 添加自定义表联合分享
        public void AddShareTable(ShareInfo info)
        {
        }
        #endregion
        #region 根据分享编号获取URL地址
        public string GetURLAddress(int Id)
        {
            SqlParameter p = new SqlParameter("@ID", Id);
            string strSql = "select URL from NT_Share where ID=@ID";
            // A missing share gives an empty string, because Convert.ToString turns the null
            // scalar into "".
            return Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, strSql, p));
        }
        #endregion
        #region 得到CaseId
        public int GetCaseID(int id)
        {
            SqlParameter p = new SqlParameter("@ID", id);
            string strSql = "select CaseID from NT_Share where ID=@ID";
            // A missing share yields 0, because Convert.ToInt32 turns the null scalar into 0.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, p));
        }
        #endregion





    }
}

/*
 * Stores and reads mood-diary entries in NT_MiniBlog and their comments in NT_MiniBlogComment.
 * Most write methods open their own SqlConnection from DBConfig.CnString, run related statements
 * in one SqlTransaction and commit. Only after the commit do they call User.updateinte, so that
 * call is not part of the transaction. Visibility checks read the owner's PrivMiniBlog setting and
 * pass it to CheckPrivacy. Search only builds the filter and sort text and leaves paging to
 * Pagination.ProcPage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using VelmeRia.DALFactory;
using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    public class MiniBlog : DbBase, IMiniBlog
    {
        /// <summary>
        /// 保存心情日记
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="content"></param>
        /// <param name="Mtype">日记类型会员则填写Mode,待审则填写File,公告则填写Annou</param>
        public int SaveMini(int userId, string content, string mType)
        {
            // This method owns the connection, and the finally block closes it on success and on
            // failure.
            SqlConnection cn= new SqlConnection(Config.DBConfig.CnString);
            cn.Open();
            SqlTransaction trans = cn.BeginTransaction();
            try
            {
                // The insert and SELECT @@IDENTITY run as one batch, so the scalar result is the
                // new diary's identity value. userId and the current time are concatenated into
                // the text, while content, IP and type are passed as parameters.
                string strSql = "insert into NT_MiniBlog (UserID,Content,PostTime,PostIP,IsLock,mType,isRec) values (" + userId.ToString() + ",@Content,'" + System.DateTime.Now.ToString() + "',@PostIP,0,@mType,0);SELECT @@IDENTITY";
                SqlParameter sp = new SqlParameter("@Content", System.Data.SqlDbType.NVarChar, 1000);
                sp.Value = content;
                SqlParameter spIP = new SqlParameter("@PostIP", System.Data.SqlDbType.NVarChar);
                // A null client IP or type is replaced with an empty string, so each parameter
                // always carries a string value.
                spIP.Value = Common.Public.GetClientIP() ?? string.Empty;
                SqlParameter spType = new SqlParameter("@mType", System.Data.SqlDbType.NVarChar);
                spType.Value = mType ?? string.Empty;
                int miniId = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, strSql, sp, spIP, spType));
                // The user-log row is written on the same transaction, so the diary insert and the
                // log entry commit or roll back together. The method returns the log id, not the
                // diary id.
                int userLogId = UserLog(trans,EnumUserAction.SaveMini,userId,string.Empty,miniId);
                trans.Commit();
                User user=new User();
                // This call runs after Commit on a new User instance, so its work is outside the
                // transaction above.
                user.updateinte(userId,2,0,0,"发表心情日记");
                return userLogId;
            }
            catch
            {
                trans.Rollback();
                // A bare throw rethrows the original exception with its stack trace after the
                // rollback.
                throw;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// 删除心情
        /// </summary>
        /// <param name="userid">操作者ID</param>
        /// <param name="miniid"></param>
        /// <param name="isAdmin"></param>
        public int DeleteMini(int userId, int miniId, bool isAdmin)
        {
            SqlConnection cn = new SqlConnection(Config.DBConfig.CnString);
            cn.Open();
            string strSql;
            try
            {
                // Non-admins must own the diary: the count has to find a row with both this ID and
                // this UserID. For example, user 7 deleting diary 42 owned by user 9 gets a count
                // of 0, and the exception is thrown before any transaction starts.
                if (!isAdmin)
                {
                    strSql = "select count(ID) from NT_MiniBlog where ID=" + miniId + " and UserID=" + userId;
                    // COUNT returns an int, so the direct cast holds.
                    int i = (int)(DbHelper.ExecuteScalar(cn, CommandType.Text, strSql));
                    if (i < 1)
                    {
                        throw new Exception("对不起,你没有删除该心情日记的权限");
                    }
                }
                // The transaction is begun only after the ownership check, on the same connection.
                SqlTransaction trans=cn.BeginTransaction();
                try
                {
                    //删除心情日记信息
                    strSql = "delete from NT_MiniBlog where ID=" + miniId;
                    int rows = DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql);
                    //删除日记评论信息
                    strSql = "delete from NT_MiniBLogComment where MiniBlogID=" + miniId;
                    // rows adds the diary rows and the comment rows. A diary with 3 comments
                    // returns 1 + 3 = 4.
                    rows += DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql);
                    trans.Commit();
                    User user=new User();
                    // The points update goes to userId, the operator, so for an admin deletion it
                    // is the admin, not the diary's owner.
                    user.updateinte(userId,2,0,1,"删除心情日记");
                    return rows;
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// 得到心情内容
        /// </summary>
        /// <param name="MiniID"></param>
        /// <returns></returns>
        public MiniBlogInfo GetMiniInfo(int MiniID)
        {
            MiniBlogInfo mini = new MiniBlogInfo();
            // ID is set before the query, so when no row exists the result still carries MiniID,
            // and every other field keeps its default.
            mini.ID = MiniID;
            string strsql = "select * from NT_MiniBlog where ID=" + MiniID.ToString();
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strsql);
            if (reader.Read())
            {
                mini.UserID = Convert.ToInt32(reader["UserID"].ToString());
                // Each column goes through its string form, so a DBNull Content or PostIP becomes
                // an empty string.
                mini.Content = Convert.ToString(reader["Content"].ToString());
                mini.PostTime = Convert.ToDateTime(reader["PostTime"].ToString());
                mini.PostIP = Convert.ToString(reader["PostIP"].ToString());
                mini.IsLock = Convert.ToBoolean(reader["IsLock"].ToString());
            }
            reader.Close();
            return mini;
        }

        /// <summary>
        /// 得到一个用户最后的一条心情
        /// </summary>
        /// <param name="owner">用户名</param>
        /// <param name="vistor">访问者</param>
        /// <returns></returns>
        public MiniBlogInfo GetLastInfo(int vistor,int owner)
        {
            MiniBlogInfo mini=new MiniBlogInfo();
            // ID -1 signals nothing to show. It is returned both when privacy denies the visitor
            // and when the owner has no unlocked diary.
            mini.ID=-1;
            SqlConnection cn=new SqlConnection(DBConfig.CnString);
            cn.Open();
            try
            {
                string strSql = "select PrivMiniBlog from NT_UserSetting where UserID="+owner;
                // If the owner has no NT_UserSetting row, ExecuteScalar gives null and
                // Convert.ToInt32 turns it into 0, which is then cast to EnumPrivacy.
                EnumPrivacy priv=(EnumPrivacy)Convert.ToInt32(DbHelper.ExecuteScalar(cn,CommandType.Text,strSql));
                if(!CheckPrivacy(cn,priv,vistor,owner))
                {
                    return mini;
                }
                // Rows are ordered newest first and only the first is read, so this yields the
                // owner's latest unlocked diary.
                strSql = "select ID,Content,PostTime from NT_MiniBlog where UserID=" + owner + " and IsLock=0 order by PostTime Desc";
                IDataReader reader = DbHelper.ExecuteReader(cn, CommandType.Text, strSql);
                if (reader.Read())
                {
                    mini.ID = reader.GetInt32(0);
                    mini.Content = reader.GetString(1);
                    mini.PostTime = reader.GetDateTime(2);
                }
                reader.Close();
                return mini;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        public bool CheckAuthority(int hostId, int guestId)
        {
            SqlConnection cn=new SqlConnection(Config.DBConfig.CnString);
            cn.Open();
            try
            {
                // FriendOnly applies when there is no settings row or the column is NULL.
                // GetLastInfo instead falls back to the value 0 in that case.
                EnumPrivacy priv=EnumPrivacy.FriendOnly;
                string strSql = "select PrivMiniBlog from NT_UserSetting where UserID=" + hostId;
                IDataReader reader = DbHelper.ExecuteReader(cn, CommandType.Text, strSql);
                if (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                        priv = (EnumPrivacy)reader.GetInt32(0);
                }
                reader.Close();
                // The arguments follow the same (privacy, visitor, owner) order that GetLastInfo
                // uses.
                return CheckPrivacy(cn, priv, guestId, hostId);
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }

        /// <summary>
        /// 查看评论
        /// </summary>
        /// <param name="Mid"></param>
        /// <returns></returns>
        public IDataReader GetMiniComment(int Mid)
        {
            string cmdText = "select ID,Commentator,MiniBlogID,Content,CommentID,PostTime from NT_MiniBlogComment where islock!=1 and MiniBlogID=" + Mid;
            // The reader is returned open, so the caller is responsible for closing it.
            return DbHelper.ExecuteReader(CommandType.Text, cmdText);
        }

        /// <summary>
        /// 评论数
        /// </summary>
        /// <param name="mid"></param>
        /// <returns></returns>
        public int GetMiniCount(int mid)
        {
            // This uses the same islock!=1 filter as GetMiniComment, so the count matches that
            // list. Rows whose islock is NULL fail the != test in SQL and are excluded from both.
            string cmdText = "select count(id) from NT_MiniBlogComment where islock!=1 and MiniBlogID=" + mid;
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, cmdText));
        }

        /// <summary>
        /// 保存日记评论，并且更新积分
        /// </summary>
        public void SaveMiniComment(int mid, string Content, int UserID, int CommentID)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction sqlTran = cn.BeginTransaction();
            {
                try
                {
                    // The parameters are filled by index below, so their order here must stay in
                    // step with parms[0] to parms[6].
                    SqlParameter[] parms = {
                                      new SqlParameter("@mid", SqlDbType.Int), 
                                      new SqlParameter("@Content",SqlDbType.NVarChar,100),
                                      new SqlParameter("@UserID",SqlDbType.Int),
                                    new SqlParameter("@CommentID",SqlDbType.Int),
                                      new SqlParameter("@PostTime",SqlDbType.DateTime),
                                      new SqlParameter("@PostIP",SqlDbType.NVarChar,15),
                                      new SqlParameter("@isLock",SqlDbType.Bit)
                                       };
                    parms[0].Value = mid;
                    parms[1].Value = Content;
                    parms[2].Value = UserID;
                    parms[3].Value = CommentID;
                    parms[4].Value = System.DateTime.Now;
                    parms[5].Value = Common.Public.GetClientIP();
                    parms[6].Value = 0;
                    string strsql = "insert into NT_MiniBlogComment(Commentator,MiniBlogID,Content,CommentID,PostTime,PostIP,isLock) values (@UserID,@mid,@Content,@CommentID,@PostTime,@PostIP,@isLock);";
                    DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strsql, parms);

                    // The diary's Comments counter is incremented inside the same transaction as
                    // the insert, so the counter and the comment rows change together.
                    strsql = "update NT_MiniBlog set Comments=Comments+1 where ID=" + mid;
                    DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strsql);

                    strsql = "select UserID from NT_MiniBlog where ID=@mid";
                    // The whole parms array is passed, but the query only uses @mid to find the
                    // diary's poster.
                    int PosterID = Convert.ToInt32(DbHelper.ExecuteScalar(sqlTran, CommandType.Text, strsql, parms));
                    // A notice is sent only when someone comments on another user's diary. The
                    // owner replying to their own diary gets none.
                    if (PosterID != UserID)
                    {
                        Notify(sqlTran, EnumNotifyType.Diary, UserID, PosterID, "评论了您的心情日记", mid);
                    }
                    sqlTran.Commit();
                    User user = new User();
                    user.updateinte(UserID, 1, 0, 0, "发表心情日记评论");
                }
                catch (SqlException ex)
                {
                    // Rollback runs only on SqlException. The finally block closes the connection
                    // in every case.
                    sqlTran.Rollback();
                    throw ex;
                }
                finally
                {
                    if (cn.State == ConnectionState.Open)
                        cn.Close();
                }
            }
        }

        /// <summary>
        /// 删除心情日记评论，评论数减一
        /// </summary>
        /// <param name="bid"></param>
        public void DelMiniComent(int bid)
        {
            SqlConnection cn=new SqlConnection(DBConfig.CnString);
            cn.Open();
            string strsql = "select MiniBlogID from NT_MiniBlogComment where ID="+bid;
            int midID, CommentUserID;
            try
            {
                // The parent diary and the commenter are read before the transaction starts. If no
                // comment has this ID, the scalar is null and the int cast throws, and the catch
                // closes the connection before rethrowing.
                midID = (int)(DbHelper.ExecuteScalar(cn, CommandType.Text, strsql));
                strsql = "select Commentator from NT_MiniBlogComment where ID="+bid;
                CommentUserID = (int)(DbHelper.ExecuteScalar(cn, CommandType.Text, strsql));
            }
            catch
            {
                cn.Close();
                throw;
            }
            // The transaction starts on the same connection that is still open after the lookups.
            SqlTransaction sqlTran = cn.BeginTransaction();
           {
            try
            {
                
                strsql = "delete from NT_MiniBlogComment where ID=" + bid;
                DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strsql);
                //更新评论数
                strsql = "update NT_MiniBlog set Comments=Comments-1 where ID=" + midID;
                DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strsql);
                sqlTran.Commit();
                User user = new User();
                // Points are adjusted for the comment's author, not for whoever deletes the
                // comment.
                user.updateinte(CommentUserID, 1, 0, 1, "删除心情日记评论");
            }
            catch (SqlException ex)
            {
                sqlTran.Rollback();
                throw ex;
            }
              finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
           }
        }

        /// <summary>
        /// 随机读取用户最近日记
        /// </summary>
        /// <param name="Num">推荐数</param>
        /// <returns></returns>
        public List<MiniBlogInfo> List(int Num)
        {
            List<MiniBlogInfo> list = new List<MiniBlogInfo>();
            // The subquery takes each user's highest diary ID, i.e. their latest post. The joins
            // keep only users whose portrait photo has a FilePath. ORDER BY newid() shuffles the
            // rows and TOP Num takes that many, so Num 5 returns the latest diaries of 5 random
            // qualifying users.
            string strsql = "select Top " + Num+ " a.ID, a.UserID, b.Content, b.PostTime, b.PostIP,b.IsLock from (SELECT UserID, MAX(ID) AS ID FROM NT_MiniBlog "
    + " GROUP BY UserID) As a inner join NT_User c on a.UserID=c.UserID INNER JOIN NT_MiniBlog b ON b.ID = a.ID Left Join NT_Photo d on c.Portrait=d.PhotoID Where not d.FilePath is null ORDER BY newid() DESC";
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strsql);
            while (reader.Read())
            {
                MiniBlogInfo item = new MiniBlogInfo();
                item.ID = Convert.ToInt32(reader["ID"].ToString());
                item.UserID = Convert.ToInt32(reader["UserID"].ToString());
                item.Content = Convert.ToString(reader["Content"].ToString());
                item.PostTime = Convert.ToDateTime(reader["PostTime"].ToString());
                item.PostIP = Convert.ToString(reader["PostIP"].ToString());
                item.IsLock = Convert.ToBoolean(reader["IsLock"].ToString());
                list.Add(item);
            }
            reader.Close();
            return list;
        }

        /// <summary>
        /// 搜索日记
        /// </summary>
        /// <param name="searchCondition"></param>
        /// <param name="keyword"></param>
        /// <param name="orderType"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="recordCount"></param>
        /// <param name="pageCount"></param>
        /// <returns></returns>
        public DataTable Search(int searchCondition, string keyword, int orderType,int pageIndex, int pageSize, out int recordCount, out int pageCount)
        {
            //搜索条件
            string fldName = "a.ID,a.UserID,a.Content,a.PostTime,a.IsLock,a.Comments,a.isRec,b.UserName";
            // The join and any where clause both travel in the table-name argument, which is how
            // the filter reaches ProcPage.
            string tabName = "NT_MiniBlog a inner join NT_User b on a.UserID=b.UserID";
            if ((keyword != null) && (keyword.Trim() != string.Empty))
            {
                // Single quotes are doubled so the keyword can sit inside the quoted LIKE literal;
                // for example, O'Neil becomes O''Neil.
                keyword = keyword.Replace("'", "''");
                // searchCondition 1 matches user names and 2 matches diary content. Any other
                // value applies no filter, even when a keyword is given.
                if (searchCondition == 1)
                    tabName += " where b.UserName like '%" + keyword + "%'";
                else if (searchCondition == 2)
                    tabName += " where a.Content like '%" + keyword + "%'";
            }
            string strKey = "a.ID";
            string strSortCondition="order by a.ID Desc";
            // orderType 1 sorts by post time, 2 by user name and 3 by comment count. Any other
            // value keeps newest ID first, and every option sorts descending.
            switch (orderType)
            {
                case 1:
                    strSortCondition = "order by a.PostTime Desc";
                    break;
                case 2:
                    strSortCondition = "order by b.UserName Desc";
                    break;
                case 3:
                    strSortCondition = "order by a.Comments Desc";
                    break;
            }
            // a.ID is passed as the key column for paging, and recordCount and pageCount come back
            // from ProcPage.
            return Pagination.ProcPage(fldName, tabName, strKey, strSortCondition, pageIndex, pageSize, out recordCount, out pageCount);
        }

        /// <summary>
        /// 是否推荐
        /// </summary>
        /// <param name="ID">日记ID</param>
        /// <param name="NUM">0不推荐，1推荐</param>
        public void updateMiniRec(int ID, int NUM)
        {
            string strsql;
            // NUM is written straight into isRec (0 or 1 per the summary), and no transaction or
            // points update is involved.
            strsql = "update NT_MiniBlog set isRec=" + NUM+ " where ID="+ID;
            DbHelper.ExecuteNonQuery(CommandType.Text, strsql);
        }

        /// <summary>
        /// 锁定/解锁日记
        /// </summary>
        /// <param name="userId">操作者ID</param>
        /// <param name="miniBlogId">心情ID</param>
        /// <param name="lockSate">是否锁定</param>
        /// <returns>返回整条操作语句影响的行数</returns>
        public int ChangeLock(int userId, int miniBlogId, bool lockSate)
        {
            int i = 0;
            // The bool becomes 1 or 0 for the IsLock bit column.
            if (lockSate)
                i = 1;
           SqlConnection cn= new SqlConnection(Config.DBConfig.CnString);
           cn.Open();
            SqlTransaction trans=cn.BeginTransaction();
            try
            {
                string strSql = "update NT_MiniBlog set IsLock=" + i + " where ID=" + miniBlogId;
                int rows=DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql);
                // The comments are locked or unlocked together with the diary. The return value is
                // their sum, so a diary with 2 comments returns 3.
                strSql="update NT_MiniBlogComment set IsLock="+i+" where MiniBlogID="+miniBlogId;
                rows+=DbHelper.ExecuteNonQuery(trans,CommandType.Text,strSql);
                trans.Commit();
                return rows;
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                if (cn.State == ConnectionState.Open)
                    cn.Close();
            }
        }
    }
}

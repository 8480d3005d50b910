/*
 * Implements the SQL Server side of IBlog: reading, posting, editing and deleting blog entries and
 * drafts, adding and removing comments, paged searching and locking. Drafts live in NT_BlogDraft
 * and published entries in NT_Blog, and publishing copies or inserts into NT_Blog and deletes the
 * draft in the same transaction. Most methods open their own SqlConnection from DBConfig.CnString,
 * often run an ownership or existence query on it first, then do their writes inside one
 * SqlTransaction that is rolled back and rethrown on any error, and close the connection in
 * finally. Row counts from DbHelper, UserLog and Notify are summed into the return value, except
 * where a new identity is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer {
    /// <summary>
    /// SQLSERVER操作日志类
    /// </summary>
    public class Blog:DbBase ,IBlog {

        /// <summary>
        /// Reads one row by ID from NT_BlogDraft when isdraft is true, otherwise from NT_Blog. If
        /// no row matches, an empty BlogInfo is returned with ID left at its default, so callers
        /// must test for that rather than expect null or an exception. Nullable text and date
        /// columns are skipped when NULL, while UserID and Privacy are read without a NULL check.
        /// </summary>
        BlogInfo IBlog.GetBlog(int blogid, bool isdraft) {
            BlogInfo info = new BlogInfo();
            string query = "select UserID,Title,Content,PicPath,Privacy,LastModTime,PostTime from NT_BlogDraft where ID=" + blogid;
            if (!isdraft)
                query = "select UserID,Title,Content,PicPath,Privacy,LastModTime,PostTime from NT_Blog where ID=" + blogid;
            IDataReader Myreader = DbHelper.ExecuteReader(CommandType.Text, query);
            if (Myreader.Read()) {
                info.ID = blogid;
                info.UserID = Myreader.GetInt32(0);
                if (!Myreader.IsDBNull(1)) info.Title = Myreader.GetString(1);
                if (!Myreader.IsDBNull(2)) info.Content = Myreader.GetString(2);
                if (!Myreader.IsDBNull(3)) info.PicPath = Myreader.GetString(3);
                // Privacy is stored as an int and cast directly to EnumPrivacy; C# accepts a value
                // outside the enum without error.
                info.Privacy = (EnumPrivacy)Myreader.GetInt32(4);
                if (!Myreader.IsDBNull(5)) info.LastModTime = Myreader.GetDateTime(5);
                if (!Myreader.IsDBNull(6)) info.PostTime = Myreader.GetDateTime(6);
            }
            Myreader.Close();
            return info;
        }

        /// <summary>
        /// Publishes an existing draft by copying its row into NT_Blog. Returns -1 when the draft
        /// is missing or belongs to another user, otherwise the rows inserted plus the rows
        /// deleted, normally 2. It writes no UserLog entry and returns a row count rather than the
        /// new blog ID.
        /// </summary>
        int IBlog.DeliverDraft(int userid, int draftid) {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            try {
                string strSQL = "select count(ID) from NT_BlogDraft where UserID=" + userid + " and ID=" + draftid;
                int res1 = (int)DbHelper.ExecuteScalar(CN, CommandType.Text, strSQL);
                // The ownership check runs before the transaction begins, and this early return
                // still reaches the outer finally that closes the connection.
                if (res1 < 1) return -1;

                SqlTransaction TX = CN.BeginTransaction();
                try {
                    DateTime d_Date = DateTime.Now;

                    strSQL = "insert into NT_Blog (UserID,Title,Content,PicPath,PostTime,PostIP,Privacy,IsLock,Comments,LastModTime) select ";
                    // PostTime and LastModTime get the same timestamp, formatted into the SQL text
                    // by DateTime's current-culture ToString; IsLock and Comments start at 0.
                    strSQL += "UserID,Title,Content,PicPath,'" + d_Date + "',@PostIP,Privacy,0,0,'" + d_Date + "' from ";
                    strSQL += "NT_BlogDraft where ID=" + draftid;
                    // A null client IP becomes an empty string so the parameter always carries a
                    // value.
                    SqlParameter ipParm = new SqlParameter("@PostIP", Public.GetClientIP() ?? string.Empty);
                    int res2 = DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL, ipParm);

                    // Because the delete shares the transaction with the insert, a failure in
                    // either leaves the draft in place and no new blog row.
                    strSQL = "delete from NT_BlogDraft where ID=" + draftid;
                    res2 += DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                    TX.Commit();
                    return res2;
                } catch { TX.Rollback();throw; }
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }

        /// <summary>
        /// draftSate selects the mode: 0 updates a published entry, 1 updates a draft in place, 2
        /// publishes a draft with the new content and deletes it. Mode 0 returns the rows updated
        /// plus UserLog's result, mode 1 the rows updated, mode 2 the new NT_Blog ID. Any other
        /// value passes the draft ownership check, commits an empty transaction and returns 0.
        /// </summary>
        int IBlog.Edit(BlogInfo info, int draftSate) {
            // The same five parameters are built for every mode; the updates reference @PostIP
            // nowhere, and the mode 2 insert concatenates Privacy instead of using @Privacy.
            SqlParameter[] parameters = new SqlParameter[5];
            parameters[0] = new SqlParameter("@Title", SqlDbType.NVarChar, 40);
            parameters[0].Value = info.Title;
            parameters[1] = new SqlParameter("@Content", SqlDbType.NText);
            parameters[1].Value = info.Content;
            parameters[2] = new SqlParameter("@PicPath", SqlDbType.NVarChar, 255);
            // A null or whitespace-only PicPath is stored as NULL rather than as an empty string.
            if (info.PicPath == null || info.PicPath.Trim() == string.Empty)
                parameters[2].Value = DBNull.Value;
            else parameters[2].Value = info.PicPath;
            parameters[3] = new SqlParameter("@PostIP", Public.GetClientIP() ?? string.Empty);
            parameters[4] = new SqlParameter("@Privacy", (int)info.Privacy);

            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            try {
                // The check targets NT_BlogDraft for every mode except 0, which checks NT_Blog; a
                // zero count throws before anything is written.
                string strSQL = "select count(ID) from NT_BlogDraft where ID=" + info.ID + " and UserID=" + info.UserID;
                if (draftSate == 0)
                    strSQL = "select count(ID) from NT_Blog where UserID=" + info.UserID + " and ID=" + info.ID;
                int res1 = (int)DbHelper.ExecuteScalar(CN, CommandType.Text, strSQL);
                if (res1 < 1)
                    throw new Exception("该日志不存在,或者你没有权力修改该日志");

                DateTime lastModTime = DateTime.Now;
                // Mode 1 is a single statement, so it runs directly on the connection without a
                // transaction.
                if (draftSate == 1) {
                    strSQL = "update NT_BlogDraft set Title=@Title,Content=@Content,PicPath=@PicPath,Privacy=@Privacy,LastModTime='" + lastModTime + "' where ID=" + info.ID;
                    return DbHelper.ExecuteNonQuery(CN, CommandType.Text, strSQL, parameters);
                }

                SqlTransaction TX = CN.BeginTransaction();
                try {
                    int res2 = 0;
                    if (draftSate == 0) {
                        strSQL = "update NT_Blog set Title=@Title,Content=@Content,PicPath=@PicPath,Privacy=@Privacy,LastModTime='" + lastModTime + "' where ID=" + info.ID;
                        res2 = DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL, parameters);
                        // The UserLog entry is written and counted only when the update matched a
                        // row.
                        if (res2 > 0)
                            res2 += UserLog(TX, EnumUserAction.EditBlog, info.UserID, null, info.ID);
                    } else if (draftSate == 2) {
                        strSQL = "insert into NT_Blog (UserID,Title,Content,PicPath,PostTime,PostIP,Privacy,IsLock,Comments,LastModTime) values (";
                        // The insert and select @@IDENTITY run as one batch, so ExecuteScalar
                        // returns the identity value just created.
                        strSQL += info.UserID + ",@Title,@Content,@PicPath,'" + lastModTime + "',@PostIP," + (int)info.Privacy + ",0,0,'" + lastModTime + "');select @@IDENTITY";
                        res2 = Convert.ToInt32(DbHelper.ExecuteScalar(TX, CommandType.Text, strSQL, parameters));
                        // Neither UserLog's result nor the following delete count is added to
                        // res2, which holds the new blog ID.
                        UserLog(TX, EnumUserAction.PostBlog, info.UserID, null, res2);

                        // The draft is deleted by ID alone; ownership was already confirmed by the
                        // count query before the transaction began.
                        strSQL = "delete from NT_BlogDraft where ID=" + info.ID;
                        DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);
                    }

                    TX.Commit();
                    return res2;
                } catch { TX.Rollback();throw; }
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }

        /// <summary>
        /// Creates a new entry and returns its identity value. With isdraft true it inserts into
        /// NT_BlogDraft as one statement outside any transaction and writes no log. Otherwise it
        /// inserts into NT_Blog and records a PostBlog UserLog entry in the same transaction, so an
        /// exception from the logging also rolls back the post. UserID is taken from info as given.
        /// </summary>
        int IBlog.Deliver(BlogInfo info, bool isdraft) {
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@Title", SqlDbType.NVarChar, 40);
            parameters[0].Value = info.Title;
            parameters[1] = new SqlParameter("@Content", SqlDbType.NText);
            parameters[1].Value = info.Content;
            parameters[2] = new SqlParameter("@PicPath", SqlDbType.NVarChar, 255);
            if (info.PicPath == null || info.PicPath.Trim() == string.Empty)
                parameters[2].Value = DBNull.Value;
            else parameters[2].Value = info.PicPath;
            parameters[3] = new SqlParameter("@PostIP", Public.GetClientIP() ?? string.Empty);

            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            try {
                DateTime d_Date = DateTime.Now;
                if (isdraft) {
                    string strSQL = "insert into NT_BlogDraft (UserID,Title,Content,PicPath,PostTime,PostIP,Privacy,IsLock,LastModTime) values (";
                    strSQL += info.UserID + ",@Title,@Content,@PicPath,'" + d_Date + "',@PostIP," + (int)info.Privacy + ",0,'" + d_Date + "');SELECT @@IDENTITY";
                    return Convert.ToInt32(DbHelper.ExecuteScalar(CN, CommandType.Text, strSQL, parameters));
                } else {
                    SqlTransaction TX = CN.BeginTransaction();
                    try {
                        string strSQL = "insert into NT_Blog (UserID,Title,Content,PicPath,PostTime,PostIP,Privacy,IsLock,Comments,LastModTime) values (";
                        strSQL += info.UserID + ",@Title,@Content,@PicPath,'" + d_Date + "',@PostIP," + (int)info.Privacy + ",0,0,'" + d_Date + "');select @@IDENTITY";
                        int res2 = Convert.ToInt32(DbHelper.ExecuteScalar(TX, CommandType.Text, strSQL, parameters));

                        UserLog(TX, EnumUserAction.PostBlog, info.UserID, null, res2);
                        TX.Commit();

                        return res2;
                    } catch { TX.Rollback();throw; }
                }
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }

        /// <summary>
        /// Adds a comment to blogid by userid, increments the blog's Comments counter, logs the
        /// action and notifies the blog's owner unless the commenter is that owner. Returns the sum
        /// of the counter update, UserLog and Notify results, not the comment ID.
        /// </summary>
        int IBlog.CommentsBlog(int blogid, int userid, string content) {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            try {
                string strSQL = "select UserID from NT_BLog where ID=" + blogid;
                // The owner lookup runs before the transaction; obj holds the blog's UserID and is
                // used later both to decide whether to notify and as the recipient.
                object obj = DbHelper.ExecuteScalar(CN, CommandType.Text, strSQL);

                SqlTransaction TX = CN.BeginTransaction();
                try {
                    strSQL = "insert into NT_BLogComment (BlogID,UserID,Content,PostTime,PostIP,IsLock) values (";
                    strSQL += blogid + "," + userid + ",@Content,'" + System.DateTime.Now + "',@PostIP,0);select @@IDENTITY";
                    SqlParameter parm = new SqlParameter("@Content", SqlDbType.NVarChar, 1000);
                    parm.Value = content;
                    SqlParameter ipParm = new SqlParameter("@PostIP", Public.GetClientIP() ?? string.Empty);
                    // The new comment ID comes from the trailing select @@IDENTITY and is used
                    // only as the UserLog target.
                    int commentid = Convert.ToInt32(DbHelper.ExecuteScalar(TX, CommandType.Text, strSQL, parm, ipParm));

                    strSQL = "update NT_BLog set Comments=Comments+1 where ID=" + blogid;
                    int res = DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);
                    res += UserLog(TX, EnumUserAction.CommentsBlog, userid, null, commentid);
                    // For example, user 7 commenting on a blog owned by user 7 skips Notify, so
                    // the result is the counter update plus UserLog only.
                    if (Convert.ToInt32(obj) != userid)
                        res += Notify(TX, EnumNotifyType.CommentBlog, userid, (int)obj, null, blogid);

                    TX.Commit();
                    return res;
                } catch { TX.Rollback();throw; }
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }

        /// <summary>
        /// Deletes a comment when the caller wrote it or owns the blog it is on. Inside one
        /// transaction it deletes the comment, any rows whose CommentID equals its ID, and lowers
        /// the blog's Comments counter, returning the summed row counts.
        /// </summary>
        int IBlog.DelComment(int userid, int commentid) {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            try {
                string strSQL = "select b.ID from NT_BLogComment a inner join NT_Blog b on a.BlogID=b.ID where a.ID=" + commentid;
                strSQL += " and (a.UserID=" + userid + " or b.UserID=" + userid + ")";
                // The join returns the blog ID only when the comment exists and the caller is its
                // author or the blog's owner; otherwise the result is null and an exception is
                // thrown before any write.
                object blogid = DbHelper.ExecuteScalar(CN, CommandType.Text, strSQL);
                if (blogid == null || blogid == DBNull.Value) {
                    throw new Exception("对不起,你没有删除该日志评论的权限");
                }

                SqlTransaction TX = CN.BeginTransaction();
                try {                    
                    strSQL = "delete from NT_BLogComment where ID=" + commentid;
                    int res = DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                    strSQL = "delete from NT_BLogComment where CommentID=" + commentid;
                    res += DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                    // The counter is lowered by one regardless of how many CommentID rows the
                    // previous statement removed.
                    strSQL = "update NT_Blog set Comments=Comments-1 where ID=" + (int)blogid;
                    res += DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                    TX.Commit();
                    return res;
                } catch { TX.Rollback();throw; }
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }

        /// <summary>
        /// Non-admin callers must own the blog or an exception is thrown before any write; with
        /// isAdmin true the check is skipped. The blog row and all its comments are deleted
        /// together in one transaction and the summed row counts returned, so deleting a missing ID
        /// as admin commits and returns 0.
        /// </summary>
        int IBlog.DelBlog(int userid, int blogid, bool isAdmin) {
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            try {
                if (!isAdmin) {
                    string strSQL = "select count(ID) from NT_BLog where ID=" + blogid + " and UserID=" + userid;
                    int result = (int)DbHelper.ExecuteScalar(CN, CommandType.Text, strSQL);
                    if (result < 1) {
                        throw new Exception("对不起,你没有删除该日志的权限");
                    }
                }

                SqlTransaction TX = CN.BeginTransaction();
                try {
                    string strSQL = "delete from NT_BLog where ID=" + blogid;
                    int res = DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                    strSQL = "delete from NT_BLogComment where BlogID=" + blogid;
                    res += DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                    TX.Commit();
                    return res;
                } catch { TX.Rollback();throw; }
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }

        /// <summary>
        /// Deletes a draft only if it belongs to userid, in one statement; returns the rows
        /// deleted, 0 when the draft is missing or owned by someone else.
        /// </summary>
        int IBlog.DelDraft(int userid, int draftid) {
            string strSQL = "delete from NT_BlogDraft where ID=" + draftid + " and UserID=" + userid;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSQL);
        }

        /// <summary>
        /// Loads an unlocked blog with its author's name and portrait, checks that the viewer may
        /// see it, then loads its unlocked comments in ID order and optionally increments the read
        /// counter. Returns the number of NT_Blog rows by the blog's author. Throws when the blog
        /// is missing or locked, or when the privacy check fails for a viewer other than the
        /// author; the out parameters are assigned first, so they hold empty objects when it
        /// throws.
        /// </summary>
        int IBlog.GetAllInfo(int userId, int blogId, bool increaseReads, out BlogInfo blogInf, out List<BlogCommentInfo> comment) {
            blogInf = new BlogInfo();
            comment = new List<BlogCommentInfo>();
            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();
            try {
                bool readok = false;
                string strSQL = "select a.ID,a.UserID,a.Title,a.Content,a.PostTime,a.Comments,a.Privacy,a.PicPath,a.Reads,b.UserName,c.FilePath ";
                // The left join on NT_Photo keeps the blog row when the author has no portrait or
                // the portrait photo is locked; FilePath is then NULL and UserPortrait stays
                // unset.
                strSQL += "from NT_BLog a inner join NT_User b on a.UserID=b.UserID left join NT_Photo c on (b.Portrait=c.PhotoID and c.IsLock=0) where a.IsLock=0 and a.ID=" + blogId;
                IDataReader reader1 = DbHelper.ExecuteReader(CN, CommandType.Text, strSQL);
                if (reader1.Read()) {
                    blogInf.ID = reader1.GetInt32(0);
                    blogInf.UserID = reader1.GetInt32(1);
                    if (!reader1.IsDBNull(2)) blogInf.Title = reader1.GetString(2);
                    if (!reader1.IsDBNull(3)) blogInf.Content = reader1.GetString(3);
                    blogInf.PostTime = reader1.GetDateTime(4);
                    blogInf.Comments = reader1.GetInt32(5);
                    blogInf.Privacy = (EnumPrivacy)reader1.GetInt32(6);
                    if (!reader1.IsDBNull(7)) blogInf.PicPath = reader1.GetString(7);
                    blogInf.Reads = reader1.GetInt32(8);
                    blogInf.UserName = reader1.GetString(9);
                    if (!reader1.IsDBNull(10)) blogInf.UserPortrait = reader1.GetString(10);
                    readok = true;
                }
                // The first reader is closed before the next command runs on the same connection,
                // since a SqlConnection allows only one open reader at a time unless MARS is
                // enabled.
                reader1.Close();

                if (!readok) throw new Exception("没有找到相关的日志");

                // No IsLock filter is applied, so locked entries by the author are counted too.
                strSQL = "select count(ID) from NT_BLog where UserID=" + blogInf.UserID;
                int blogCount = (int)DbHelper.ExecuteScalar(CN, CommandType.Text, strSQL);
                if (blogCount < 1) {
                    return blogCount;
                }

                //如果目标用户是自己不检查，查看他人的日志则需要隐私的检查
                if (userId != blogInf.UserID && !CheckPrivacy(CN, blogInf.Privacy, userId, blogInf.UserID)) {
                    throw new Exception("对不起,你没有查看该日志的权限");
                }

                strSQL = "select a.ID,a.BlogID,a.UserID,a.Content,a.PostTime,b.UserName,c.Name,d.FilePath ";
                // The inner join on NT_Dict_Area drops any comment whose author's Province has no
                // matching area row.
                strSQL += "from NT_BLogComment a inner join NT_User b on a.UserID=b.UserID inner join NT_Dict_Area c on b.Province=c.ID left join NT_Photo d on (b.Portrait=d.PhotoID and d.IsLock=0) where a.IsLock=0 and a.BlogID=" + blogId;
                strSQL += " order by a.ID Asc";
                IDataReader reader2 = DbHelper.ExecuteReader(CN, CommandType.Text, strSQL);
                while (reader2.Read()) {
                    BlogCommentInfo bcinf = new BlogCommentInfo();

                    bcinf.ID = reader2.GetInt32(0);
                    bcinf.BlogID = reader2.GetInt32(1);
                    bcinf.UserID = reader2.GetInt32(2);
                    if (!reader2.IsDBNull(3)) bcinf.Content = reader2.GetString(3);
                    bcinf.PostTime = reader2.GetDateTime(4);

                    bcinf.UserName = reader2.GetString(5);
                    // UserNetwork receives the area name and is read without a NULL check.
                    bcinf.UserNetwork = reader2.GetString(6);
                    if (!reader2.IsDBNull(7)) bcinf.UserPortrait = reader2.GetString(7);

                    comment.Add(bcinf);
                }
                reader2.Close();

                // The read counter is incremented only after the privacy check passed; the
                // in-memory Reads is bumped to match instead of being re-queried, and this update
                // runs outside any transaction.
                if (increaseReads) {
                    strSQL = "update NT_BLog set Reads=Reads+1 where ID=" + blogId;
                    DbHelper.ExecuteNonQuery(CN, CommandType.Text, strSQL);
                    blogInf.Reads++;
                }

                return blogCount;
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }
        #region 共用
        /// <summary>
        /// Builds the arguments for Pagination.ProcPage: a column list, a FROM source with an
        /// optional WHERE, the key column and an ORDER BY. searchCondition 1 filters by user name
        /// and 2 by title, and any other value ignores the keyword. orderType 1, 2 and 3 sort by
        /// post time, user name or comment count, anything else by ID descending; locked entries
        /// are not filtered out.
        /// </summary>
        public DataTable Search(int searchCondition, string keyword, int orderType,
            int pageIndex, int pageSize, out int recordCount, out int pageCount) {
            // tblName holds the selected column list, while strTblName holds the joined tables
            // plus any WHERE clause.
            string tblName = "a.ID,a.UserID,a.Title,a.PostTime,a.IsLock,a.Comments,a.Privacy,b.UserName";
            string strTblName = "NT_Blog a inner join NT_User b on a.UserID=b.UserID";

            if (keyword != null && keyword.Trim() != string.Empty) {
                // Single quotes are doubled because the keyword sits inside a quoted LIKE pattern;
                // for example O'Neil becomes O''Neil.
                keyword = keyword.Replace("'", "''");
                if (searchCondition == 1)
                    strTblName += " where b.UserName like '%" + keyword + "%'";
                else if (searchCondition == 2)
                    strTblName += " where a.Title like '%" + keyword + "%'";
            }

            string strFieldsID = "a.ID";

            string strOrderBy = "order by a.ID Desc";
            switch (orderType) {
                case 1: strOrderBy = "order by a.PostTime Desc";
                    break;
                case 2: strOrderBy = "order by b.UserName Desc";
                    break;
                case 3: strOrderBy = "order by a.Comments Desc";
                    break;
            }

            return Pagination.ProcPage(tblName, strTblName, strFieldsID, strOrderBy, pageIndex, pageSize,
                out recordCount, out pageCount);
        }

        /// <summary>
        /// Sets IsLock to 1 or 0 on the blog and on all comments whose BlogID matches, in one
        /// transaction, and returns the total rows updated.
        /// </summary>
        public int ChangeLock(int userId, int blogId, bool lockSate) {

            int lockBit = 0;
            if (lockSate) lockBit = 1;

            SqlConnection CN = new SqlConnection(DBConfig.CnString);
            CN.Open();

            // The transaction starts right after opening, so the same try carries both the
            // rollback handler and the finally that closes the connection.
            SqlTransaction TX = CN.BeginTransaction();
            try {
                string strSQL = "update NT_Blog set IsLock=" + lockBit + " where ID=" + blogId;
                int result = DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                strSQL = "update NT_BlogComment set IsLock=" + lockBit + " where BlogID=" + blogId;
                result += DbHelper.ExecuteNonQuery(TX, CommandType.Text, strSQL);

                TX.Commit();
                return result;
            } catch {
                TX.Rollback();
                throw;
            } finally {
                if (CN.State == ConnectionState.Open) CN.Close();
            }
        }
        #endregion
    }
}

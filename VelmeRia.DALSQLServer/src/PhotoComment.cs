/*
 * Stores, deletes and reads photo comments in the NT_PhotoComment table on SQL Server, through the
 * DbBase helpers and DbHelper. Add finds the photo and then its album through the Photo and Album
 * classes, checks the album's privacy for the commenter, then inserts the row and a notice in one
 * transaction. Both Del overloads read the comment's PhotoID first, so they can lower that photo's
 * Comments column in the same transaction. Info, InfoList and CommentList map rows to
 * PhotoCommentInfo with the same column rules, and getParameters builds the parameter array that
 * Add's insert uses.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    public class PhotoComment : DbBase, IPhotoComment
    {
        #region 基本方法
        /// <summary>
        /// Returns 0 when the privacy check on the photo's album fails; otherwise returns the
        /// notify result, which stays 0 when the commenter owns the photo. Callers cannot
        /// tell a denied comment from a saved comment that raised no notice.
        /// </summary>
        public int Add(PhotoCommentInfo Info, int UserID)
        {
            // Each call opens its own connection, and the outer finally closes it on every exit,
            // including the early return after a failed privacy check.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            try
            {
                Photo p = new Photo();
                PhotoInfo pi = new PhotoInfo();
                //检测相片权限
                pi = p.Info(Info.PhotoID);
                Album album = new Album();
                AlbumInfo albumInfo = new AlbumInfo();
                // The photo's AlbumID leads to the album, whose Privacy and owner UserID feed the
                // check below.
                albumInfo = album.Info(pi.AlbumID);
                // The check uses Info.UserID, the commenter stored in the row, while the integrity
                // update after commit uses the UserID argument; these are separate inputs.
                bool bol = base.CheckPrivacy(cn, albumInfo.Privacy, Info.UserID, albumInfo.UserID);
                if (!bol)
                {
                    return 0;
                }
                p.AddComm(Info.PhotoID);   //相片总评论数加1
                // The transaction starts only after the privacy check and the AddComm call, so
                // only the insert and the notice share it.
                SqlTransaction sqls = cn.BeginTransaction();
                try
                {
                    SqlParameter[] parms = this.getParameters(Info);
                    // Select @@IDENTITY runs in the same batch as the insert, so ExecuteScalar
                    // returns the new row's key. @ID is in the parameter array but the statement
                    // does not use it. CommentID holds the ID of the comment being replied to,
                    // which is the column CommentList filters on.
                    string cmdText = "Insert Into [NT_PhotoComment]([PhotoID],[UserID],[Content],[PostTime],[PostIP],[IsLock],[CommentID]) Values(@PhotoID,@UserID,@Content,@PostTime,@PostIP,@IsLock,@CommentID)Select @@IDENTITY";
                    int id = Convert.ToInt32(DbHelper.ExecuteScalar(sqls, CommandType.Text, cmdText, parms));

                    //添加到提醒；
                    int isnotify = 0;
                    // No notice is sent when the comment author is the photo's uploader; the
                    // notice goes to the uploader.
                    if (pi.UploadUser != Info.UserID)
                        isnotify = base.Notify(sqls, EnumNotifyType.photo, Info.UserID, pi.UploadUser, "评论了你在相册 {AlbumID=" + pi.AlbumID + "} 中的", Info.PhotoID);

                    // One commit covers both the insert and the notice, so a SqlException in
                    // either one rolls both back.
                    sqls.Commit();
                    //执行用户诚信度修改
                    User cuser = new User();
                    // This runs after the commit and outside the transaction, so the comment stays
                    // saved whatever this call does.
                    cuser.updateinte(UserID,1,0,0,"评论照片");
                    return isnotify;
                }
                catch (SqlException E)
                {
                    // Only SqlException is caught here. Any other exception leaves the open
                    // transaction to be discarded when the outer finally closes the connection.
                    sqls.Rollback();
                    throw E;
                }
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 删除指定的相册评论信息,及减少一个该相片的评论总数
        /// </summary>
        /// <param name="ID">相册评论编号</param>
        public int Del(int ID)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            // The PhotoID lookup, the delete and the count update all run in one transaction.
            SqlTransaction tran = cn.BeginTransaction();
            try
            {
                string cmdText = "Select [PhotoID] From [NT_PhotoComment] Where [ID]=" + ID;
                // Convert.ToInt32 turns a null scalar into 0.
                int PhotoID = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, cmdText, null));

                cmdText = "Delete From [NT_PhotoComment] Where [ID]=" + ID;
                // Unlike the two-argument overload, this removes only the row itself, not its
                // replies, and checks no owner. The value a is the number of rows deleted.
                int a = DbHelper.ExecuteNonQuery(tran, CommandType.Text, cmdText, null);

                cmdText = "Update [NT_Photo] Set [Comments]=[Comments]-1 Where [PhotoID]=" + PhotoID;
                // This runs whatever a is, including 0.
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, cmdText, null);

                tran.Commit();
                return a;
            }
            catch (SqlException E)
            {
                tran.Rollback();
                throw E;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }


        /// <summary>
        /// 有权限者删除指定的相册评论信息,用户贡献度修改
        /// </summary>
        /// <param name="ID">评论编号</param>
        /// <param name="UserID">用户编号</param>
        public int Del(int ID, int UserID)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction tran = cn.BeginTransaction(); //执行事务
            try
            {
                string cmdText = "Select [PhotoID] From [NT_PhotoComment] Where [ID]=" + ID;
                int PhotoID = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, cmdText, null));
                // This removes the comment and any replies whose CommentID points to it, but only
                // rows written by UserID. Example: for ID 7 by user 3, with reply 8 by user 3 and
                // reply 9 by user 5, rows 7 and 8 are deleted and row 9 is kept.
                cmdText = "Delete From [NT_PhotoComment] Where ([ID]=" + ID + " or CommentID=" + ID + ") And [UserID]=" + UserID;
                int a = DbHelper.ExecuteNonQuery(tran, CommandType.Text, cmdText, null);
                if (a == 0)
                {
                    // When nothing matched, the rollback leaves the Comments count and the user's
                    // integrity untouched, and the caller gets 0.
                    tran.Rollback();
                    return 0;
                }
                // Lowers the count by one even when several rows were deleted.
                cmdText = "Update [NT_Photo] Set [Comments]=[Comments]-1 Where [PhotoID]=" + PhotoID;
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, cmdText, null);
                tran.Commit();

                //执行用户诚信度修改
                User cuser = new User();
                // This is reached only when at least one row was deleted, and it runs after the
                // commit, outside the transaction.
                cuser.updateinte(UserID, 1, 0, 1, "删除照片评论");
                return a;
            }
            catch (SqlException E)
            {
                tran.Rollback();
                throw E;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// 获取照片评论实体信息
        /// </summary>
        /// <param name="ID">标识ID</param>
        public PhotoCommentInfo Info(int ID)
        {
            // A new object is returned even when no row matches, so callers get default field
            // values rather than null.
            PhotoCommentInfo ppt = new PhotoCommentInfo();
            string cmdText = "Select [ID],[PhotoID],[UserID],[Content],[PostTime],[PostIP],[IsLock],[CommentID] From [NT_PhotoComment] Where [ID]=" + ID;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, null);
            if (dr.Read())
            {
                ppt.ID = Convert.ToInt32(dr["ID"].ToString());
                ppt.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                ppt.UserID = Convert.ToInt32(dr["UserID"].ToString());
                // Content and PostIP are the only columns checked for NULL. On NULL, their
                // properties keep whatever defaults PhotoCommentInfo gives them.
                if (dr["Content"] != DBNull.Value) ppt.Content = dr["Content"].ToString();
                ppt.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value) ppt.PostIP = dr["PostIP"].ToString();
                // The bit column's string form is lower-cased and compared with "true". Anything
                // else, including NULL (which gives an empty string), maps to EnumIsLock.False.
                string IsLock = dr["IsLock"].ToString().ToLower();
                if (IsLock == "true")
                {
                    ppt.IsLock = EnumIsLock.True;
                }
                else
                {
                    ppt.IsLock = EnumIsLock.False;
                }
                ppt.CommentID = Convert.ToInt32(dr["CommentID"].ToString());
            }
            dr.Close();
            return ppt;
        }


        /// <summary>
        /// 获取照片评论List
        /// </summary>
        /// <param name="PhotoID">相片编号</param>
        public List<PhotoCommentInfo> InfoList(int PhotoID)
        {
            List<PhotoCommentInfo> pcList = new List<PhotoCommentInfo>();
            // This returns every comment on the photo, top-level comments and replies alike. There
            // is no ORDER BY, so row order is left to SQL Server, and an unknown PhotoID gives an
            // empty list.
            string sql = "Select [ID],[PhotoID],[UserID],[Content],[PostTime],[PostIP],[IsLock],CommentID From [NT_PhotoComment] Where [PhotoID]=" + PhotoID;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, null);

            while (dr.Read())
            {
                PhotoCommentInfo li = new PhotoCommentInfo();
                li.ID = Convert.ToInt32(dr["ID"].ToString());
                li.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                li.UserID = Convert.ToInt32(dr["UserID"].ToString());
                if (dr["Content"] != DBNull.Value) li.Content = dr["Content"].ToString();
                li.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value) li.PostIP = dr["PostIP"].ToString();
                // Same IsLock mapping as in Info: only a value reading "true" gives
                // EnumIsLock.True.
                string IsLock = dr["IsLock"].ToString().ToLower();
                if (IsLock == "true")
                {
                    li.IsLock = EnumIsLock.True;
                }
                else
                {
                    li.IsLock = EnumIsLock.False;
                }
                li.CommentID = Convert.ToInt32(dr["CommentID"].ToString());
                pcList.Add(li);
            }
            dr.Close();
            return pcList;
        }

        /// <summary>
        /// 获取某条评论的回复List
        /// </summary>
        /// <param name="CommentID">所回复的评论编号</param>
        public List<PhotoCommentInfo> CommentList(int CommentID)
        {
            List<PhotoCommentInfo> replyList = new List<PhotoCommentInfo>();
            // Only direct replies are returned. Replies to a reply need another call with that
            // reply's ID.
            string sql = "Select [ID],[PhotoID],[UserID],[Content],[PostTime],[PostIP],[IsLock],CommentID From [NT_PhotoComment] Where [CommentID]=" + CommentID;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, null);

            while (dr.Read())
            {
                PhotoCommentInfo reply = new PhotoCommentInfo();
                reply.ID = Convert.ToInt32(dr["ID"].ToString());
                reply.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                reply.UserID = Convert.ToInt32(dr["UserID"].ToString());
                if (dr["Content"] != DBNull.Value) reply.Content = dr["Content"].ToString();
                reply.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value) reply.PostIP = dr["PostIP"].ToString();
                // The IsLock mapping matches Info and InfoList, done inline here without a local
                // variable.
                if (dr["IsLock"].ToString().ToLower() == "true")
                {
                    reply.IsLock = EnumIsLock.True;
                }
                else
                {
                    reply.IsLock = EnumIsLock.False;
                }
                reply.CommentID = Convert.ToInt32(dr["CommentID"].ToString());
                replyList.Add(reply);
            }
            // The reader is closed once all rows have been copied into the list, and the list may
            // be empty.
            dr.Close();
            return replyList;
        }
        #endregion

        #region 扩展方法
        /// <summary>
        /// 将赋值Info的所有属性值赋值至SqlParameter[]中，用于执行SQLSERVER语句参数
        /// </summary>
        /// <param name="Info">SQL信息实体</param>
        /// <returns>用于执行SQLSERVER语句参数</returns>
        private SqlParameter[] getParameters(PhotoCommentInfo Info)
        {
            // The array order is fixed, and the assignments below use index positions, so adding
            // or moving a parameter means keeping both parts in step. The sizes match the column
            // types: Int 4, NVarChar 1000 for Content, NVarChar 15 for PostIP, and DateTime 8.
            SqlParameter[] parms = new SqlParameter[]
                    {
                        new SqlParameter("@ID", SqlDbType.Int, 4),
                        new SqlParameter("@PhotoID", SqlDbType.Int, 4),
                        new SqlParameter("@UserID", SqlDbType.Int, 4),
                        new SqlParameter("@Content", SqlDbType.NVarChar, 1000),
                        new SqlParameter("@PostTime", SqlDbType.DateTime, 8),
                        new SqlParameter("@PostIP", SqlDbType.NVarChar, 15),
                        new SqlParameter("@IsLock", SqlDbType.Bit),
                        new SqlParameter("@CommentID", SqlDbType.Int, 4)
                    };
            // Every field of Info is copied as it stands. The insert in Add binds parameters by
            // name, so the unused @ID entry has no effect on it.
            parms[0].Value = Info.ID;
            parms[1].Value = Info.PhotoID;
            parms[2].Value = Info.UserID;
            parms[3].Value = Info.Content;
            parms[4].Value = Info.PostTime;
            parms[5].Value = Info.PostIP;
            parms[6].Value = Info.IsLock;
            parms[7].Value = Info.CommentID;
            return parms;
        }
        #endregion
    }
}

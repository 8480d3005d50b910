/*
 * Album reads and writes photo albums in SQL Server through DbHelper and the DbBase UserLog
 * helper. Add inserts the album row and a user-log entry in one transaction, then calls
 * User.updateinte after commit. Both Del overloads lock related log entries, remove album notices,
 * and delete the album, its photo comments, lassos and photos inside one transaction. The
 * two-argument Del first runs Check on the same open connection. The read methods map NT_Album
 * rows into AlbumInfo objects. getParameters builds the parameter array that Add and Edit both
 * use.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Net.Mail;

using VelmeRia.DALProfile;
using VelmeRia.Config;
using System.Data.SqlClient;
using VelmeRia.Common;
using VelmeRia.Model;
using VelmeRia.DALFactory;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// Data-access class for albums; each public method opens its own connection or DbHelper call,
    /// so no state is kept between calls.
    /// </summary>
    public class Album : DbBase, IAlbum
    {
        /// <summary>
        /// 增加信息
        /// </summary>
        /// <param name="Info">相册信息</param>
        /// <returns>用户操作记录的结果</returns>
        public int Add(AlbumInfo Info)
        {
            SqlConnection Conn = new SqlConnection(DBConfig.CnString);
            Conn.Open();
            SqlTransaction Tran = Conn.BeginTransaction();

            try
            {
                // The array also holds @AlbumID, which this insert does not reference.
                SqlParameter[] parameters = this.getParameters(Info);
                // Select @@IDENTITY in the same batch returns the identity value just generated,
                // which becomes the new album's ID.
                string sqlText = @"Insert Into [NT_Album]([UserID],[Title],[Description],[ImagesCount],[CreateTime],[Privacy],[GroupID]) Values(@UserID,@Title,@Description,@ImagesCount,@CreateTime,@Privacy,@GroupID);Select @@IDENTITY";

                // ExecuteScalar runs on Tran, so the insert and the log entry below commit or roll
                // back together.
                int AlbumID = Convert.ToInt32(DbHelper.ExecuteScalar(Tran, CommandType.Text, sqlText, parameters));


                // The new AlbumID is stored as the log entry's related info, which is what Del
                // later matches when it locks these log rows.
                int Zero = this.UserLog(Tran, EnumUserAction.CreateAlbum, Info.UserID, "创建了一个相册", AlbumID);

                Tran.Commit();

                // updateinte is called only after Commit, so it runs outside the transaction and
                // only once the album row exists.
                User newuser = new User();
                newuser.updateinte(Info.UserID, 5, 0, 0, "创建相册");

                return Zero;
            }
            catch (SqlException E)
            {
                // Undoes both the insert and the log entry before the exception is rethrown to the
                // caller.
                Tran.Rollback();
                throw E;
            }
            finally
            {
                // The finally block closes the connection on both the success and the failure
                // paths.
                if (Conn.State == System.Data.ConnectionState.Open) Conn.Close();
            }
        }

        /// <summary>
        /// 修改相册
        /// </summary>
        /// <param name="Info">相册信息</param>
        /// <returns>受影响的行数</returns>
        public int Edit(AlbumInfo Info)
        {
            // Only Title, Description and Privacy change; the WHERE on both AlbumID and UserID
            // means that a caller who does not own the album updates 0 rows.
            SqlParameter[] parameters = this.getParameters(Info);
            string sqlText = "Update [NT_Album] Set [Title]=@Title,[Description]=@Description,[Privacy]=@Privacy Where [AlbumID]=@AlbumID and [UserID]=@UserID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sqlText, parameters);
        }

        /// <summary>
        /// 删除相册
        /// </summary>
        /// <param name="AlbumID">相册ID</param>
        /// <returns>用户操作记录的结果</returns>
        public int Del(int AlbumID)
        {
            SqlConnection Conn = new SqlConnection(DBConfig.CnString);
            Conn.Open();
            SqlTransaction Tran = Conn.BeginTransaction();

            try
            {
                int Zero;
                string sqlText;

                // The DelAlbum log entry is written first, inside the transaction, so a later
                // SqlException rolls it back too.
                Zero = this.UserLog(Tran, EnumUserAction.DelAlbum, 0, "删除相册", AlbumID);

                // IsLock is set to 1 on three groups of log rows: create or delete entries for
                // this album, add or delete lasso entries whose CorrespondInfo is a lasso on one
                // of its photos, and add, delete or set-cover entries for its photos.
                sqlText = "Update [NT_UserLog] Set [IsLock]=" + 1 +
                    @" Where ([CorrespondInfo]=" + AlbumID + " And ([ActionType]=" + (int)VelmeRia.Model.EnumUserAction.CreateAlbum + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.DelAlbum + "))"
                    + @" Or ([CorrespondInfo] In(Select [ID] From [NT_PhotoLasso] Where [PhotoID] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + @")) And ([ActionType]=" + (int)VelmeRia.Model.EnumUserAction.LaAddFriendPhoto + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.LaDelFriendPhoto + "))"
                    + @" Or ([CorrespondInfo] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ") And ([ActionType]=" + (int)VelmeRia.Model.EnumUserAction.AddPhoto + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.DelPhoto + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.SetPhotoCover + ")) ";
                // This runs before NT_Photo is cleared, because its subqueries find the album's
                // photos through NT_Photo.
                DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);

                //删除动态通知
                sqlText = "Delete From [NT_Notice] Where [MsgType]=" + (int)VelmeRia.Model.EnumNotice.laAlbumcomment + " And [Correspond] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ")";
                DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);

                // The album row can go before the photo-dependent deletes because those subqueries
                // filter on NT_Photo.AlbumID, not on NT_Album.
                sqlText = "Delete From [NT_Album] Where [AlbumID]=" + AlbumID;
                DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);
                sqlText = "Delete From [NT_PhotoComment] Where [PhotoID] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ")";
                DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);
                sqlText = "Delete From [NT_PhotoLasso] Where [PhotoID] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ")";
                DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);
                // NT_Photo is deleted last; deleting it earlier would empty the subqueries that
                // the comment and lasso deletes rely on.
                sqlText = "Delete From [NT_Photo] Where [AlbumID]=" + AlbumID;
                DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);

                Tran.Commit();

                // Returns the result of UserLog, as Add does.
                return Zero;
            }
            catch (SqlException E)
            {
                Tran.Rollback();
                throw E;
            }
            finally
            {
                if (Conn.State == System.Data.ConnectionState.Open)
                    Conn.Close();
            }
        }

        /// <summary>
        /// 删除相册
        /// </summary>
        /// <param name="AlbumID">相册ID</param>
        /// <param name="UserID">用户编号</param>
        /// <returns>{-1:非法操作 其他：用户操作记录的结果}</returns>
        public int Del(int AlbumID, int UserID)
        {
            SqlConnection Conn = new SqlConnection(DBConfig.CnString);
            Conn.Open();

            // Check shares the connection that was just opened, and it runs before any transaction
            // is started.
            if (Check(Conn, UserID, AlbumID) == false)
            {
                // The connection must be closed here, because this early return bypasses the
                // try/finally below.
                Conn.Close();
                return -1;
            }
            else
            {
                SqlTransaction Tran = Conn.BeginTransaction();

                try
                {
                    int Zero;
                    string sqlText;

                    // As in the one-argument Del, the log entry is written with UserID 0, even
                    // though the owner is known here.
                    Zero = this.UserLog(Tran, EnumUserAction.DelAlbum, 0, "删除相册", AlbumID);

                    // Marks the same three groups of log rows as the one-argument Del does.
                    sqlText = "Update [NT_UserLog] Set [IsLock]=" + 1 + " Where ([CorrespondInfo]=" + AlbumID + " And ([ActionType]=" + (int)VelmeRia.Model.EnumUserAction.CreateAlbum + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.DelAlbum + "))"
                       + @" Or ([CorrespondInfo] In(Select [ID] From [NT_PhotoLasso] Where [PhotoID] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + @")) And ([ActionType]=" + (int)VelmeRia.Model.EnumUserAction.LaAddFriendPhoto + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.LaDelFriendPhoto + "))"
                       + @" Or ([CorrespondInfo] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ") And ([ActionType]=" + (int)VelmeRia.Model.EnumUserAction.AddPhoto + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.DelPhoto + " Or [ActionType]=" + (int)VelmeRia.Model.EnumUserAction.SetPhotoCover + ")) ";
                    DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);

                    //删除动态通知
                    sqlText = "Delete From [NT_Notice] where [MsgType]=" + (int)VelmeRia.Model.EnumNotice.laAlbumcomment + " And [Correspond] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ")";

                    DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);

                    sqlText = "Delete From [NT_Album] Where [AlbumID]=" + AlbumID;
                    DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);

                    // updateinte is called in the middle of the transaction and is not passed
                    // Tran; the arguments differ from Add's in the fourth value, 1 instead of 0.
                    User newuser = new User();
                    newuser.updateinte(UserID, 5, 0, 1, "删除相册");


                    sqlText = "Delete From [NT_PhotoComment] Where [PhotoID] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ")";
                    DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);
                    sqlText = "Delete From [NT_PhotoLasso] Where [PhotoID] In(Select [PhotoID] From [NT_Photo] Where [AlbumID]=" + AlbumID + ")";
                    DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);
                    // Photos are removed last, after the comment and lasso deletes that select
                    // PhotoIDs from NT_Photo.
                    sqlText = "Delete From [NT_Photo] Where [AlbumID]=" + AlbumID;
                    DbHelper.ExecuteNonQuery(Tran, CommandType.Text, sqlText, null);

                    Tran.Commit();

                    return Zero;
                }
                catch (SqlException E)
                {
                    Tran.Rollback();
                    throw E;
                }
                finally
                {
                    if (Conn.State == System.Data.ConnectionState.Open)
                        Conn.Close();
                }
            }
        }

        /// <summary>
        /// 获得批定相册的照片数
        /// </summary>
        /// <param name="AlbumID">相册ID</param>
        /// <returns>批定相册的照片数</returns>
        public int Count(int AlbumID)
        {
            // Returns the stored ImagesCount column, not a live count of NT_Photo rows.
            string sqlText = "Select [ImagesCount] From [NT_Album] Where [AlbumID]=" + AlbumID;
            // A null scalar converts to 0 through Convert.ToInt32.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sqlText, null));
        }

        /// <summary>
        /// 检查用户是否可以删除批定相册
        /// </summary>
        /// <param name="Conn">数据链接</param>
        /// <param name="UserID">用户编号</param>
        /// <param name="AlbumID">相册编号</param>
        /// <returns>true：可以删除；false：不允许删除</returns>
        private bool Check(SqlConnection Conn, int UserID, int AlbumID)
        {
            bool r = false;
            string sqlText = "Select Count([AlbumID]) From [NT_Album] Where [UserID]=" + UserID + " And [AlbumID]=" + AlbumID;
            // Runs on the caller's open connection outside any transaction; the result is a COUNT,
            // so it is 0 when the album does not exist or belongs to someone else.
            int c = Convert.ToInt32(DbHelper.ExecuteScalar(Conn, CommandType.Text, sqlText, null));
            if (c > 0) r = true;

            return r;
        }

        /// <summary>
        /// 相册封面图片
        /// </summary>
        /// <param name="AlubmID">相册ID</param>
        /// <returns>路径</returns>
        public string A_s_PPath(int AlubmID)
        {
            string pPath = "";

            // The query has no ORDER BY, so which photo's path comes first is up to the server.
            string sqlText = "Select [FilePath] From [NT_Photo] Where [AlbumID]=" + AlubmID;
            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, sqlText, null);
            // Only the first returned row is read, so the result holds at most one FilePath.
            if (rdr.Read())
            {
                // Each appended path gets a trailing comma, which the TrimEnd below strips off
                // again.
                pPath = pPath + rdr["FilePath"].ToString() + ",";

            }
            rdr.Close();
            // When the album has no photos, pPath stays "" and is returned as is.
            if (pPath != "")
            {
                pPath = pPath.TrimEnd(',');
            }
            return pPath;

        }

        /// <summary>
        /// 获得批定相册信息
        /// </summary>
        /// <param name="AlbumID">相册ID</param>
        /// <returns>批定相册信息</returns>
        public AlbumInfo Info(int AlbumID)
        {
            // When no row matches, this fresh AlbumInfo is returned with its default values, so
            // callers cannot tell a missing album by a null.
            AlbumInfo info = new AlbumInfo();

            string sqlText = "Select [AlbumID],[UserID],[Title],[Description],[ImagesCount],[CreateTime],[Privacy],[GroupID] From [NT_Album] Where [AlbumID]=" + AlbumID;
            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, sqlText, null);
            if (rdr.Read())
            {
                info.AlbumID = Convert.ToInt32(rdr["AlbumID"].ToString());
                info.UserID = Convert.ToInt32(rdr["UserID"].ToString());
                // Title and Description are left unset when the column is DBNull.
                if (rdr["Title"] != DBNull.Value) info.Title = rdr["Title"].ToString();
                if (rdr["Description"] != DBNull.Value) info.Description = rdr["Description"].ToString();
                info.ImagesCount = Convert.ToInt32(rdr["ImagesCount"].ToString());
                info.CreateTime = Convert.ToDateTime(rdr["CreateTime"].ToString());
                info.Privacy = (EnumPrivacy)Convert.ToInt32(rdr["Privacy"].ToString());
                // A DBNull GroupID becomes "" and fails to convert; the empty catch leaves GroupID
                // at its default value.
                try
                {
                    info.GroupID = Convert.ToInt32(rdr["GroupID"].ToString());
                }
                catch
                {
                }
            }

            rdr.Close();

            return info;
        }

        /// <summary>
        /// 相册列表
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <returns>相册列表</returns>
        public List<AlbumInfo> AlbumList(int UserID)
        {
            List<AlbumInfo> list = new List<AlbumInfo>();

            // Lists the user's albums with the highest AlbumID first.
            string sqlText = "Select [AlbumID],[UserID],[Title],[Description],[ImagesCount],[CreateTime],[Privacy],[GroupID] From [NT_Album] Where [UserID]=" + UserID + " order by AlbumID desc";
            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, sqlText, null);
            while (rdr.Read())
            {
                AlbumInfo info = new AlbumInfo();
                info.AlbumID = Convert.ToInt32(rdr["AlbumID"].ToString());
                info.UserID = Convert.ToInt32(rdr["UserID"].ToString());
                if (rdr["Title"] != DBNull.Value) info.Title = rdr["Title"].ToString();
                if (rdr["Description"] != DBNull.Value) info.Description = rdr["Description"].ToString();
                info.ImagesCount = Convert.ToInt32(rdr["ImagesCount"].ToString());
                info.CreateTime = Convert.ToDateTime(rdr["CreateTime"].ToString());
                info.Privacy = (EnumPrivacy)Convert.ToInt32(rdr["Privacy"].ToString());
                try
                {
                    info.GroupID = Convert.ToInt32(rdr["GroupID"].ToString());
                }
                catch
                {
                }
                list.Add(info);
            }
            rdr.Close();

            return list;
        }

        /// <summary>
        /// 好友相册列表
        /// </summary>
        /// <param name="UserID">用户编号</param>
        /// <returns>好友相册列表</returns>
        public List<AlbumInfo> FriendAlbumList(int UserID)
        {
            List<AlbumInfo> list = new List<AlbumInfo>();

            // Selects albums owned by any FriendID listed in NT_Friend for this user; the IN
            // subquery does not duplicate an album when a friend appears more than once.
            string sqlText = "Select [AlbumID],[UserID],[Title],[Description],[ImagesCount],[CreateTime],[Privacy],[GroupID] From [NT_Album] Where [UserID] in (select FriendID from [NT_Friend] where UserID=" + UserID + ") order by AlbumID desc";
            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, sqlText, null);
            while (rdr.Read())
            {
                AlbumInfo info = new AlbumInfo();
                info.AlbumID = Convert.ToInt32(rdr["AlbumID"].ToString());
                info.UserID = Convert.ToInt32(rdr["UserID"].ToString());
                if (rdr["Title"] != DBNull.Value) info.Title = rdr["Title"].ToString();
                if (rdr["Description"] != DBNull.Value) info.Description = rdr["Description"].ToString();
                info.ImagesCount = Convert.ToInt32(rdr["ImagesCount"].ToString());
                info.CreateTime = Convert.ToDateTime(rdr["CreateTime"].ToString());
                info.Privacy = (EnumPrivacy)Convert.ToInt32(rdr["Privacy"].ToString());
                try
                {
                    info.GroupID = Convert.ToInt32(rdr["GroupID"].ToString());
                }
                catch
                {
                }
                list.Add(info);
            }
            rdr.Close();

            return list;
        }



        /// <summary>
        /// 得到上一传的相册的ID
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>相册ID</returns>
        public int LastAlbumID(int UserID)
        {
            // ExecuteScalar takes the first row, so descending order yields the user's highest
            // AlbumID; a null scalar converts to 0.
            string sqlText = "Select [AlbumID]From [NT_Album] Where [UserID]=" + UserID + " order by AlbumID desc";
            object obj = DbHelper.ExecuteScalar(CommandType.Text, sqlText, null);
            return Convert.ToInt32(obj);
        }

        /// <summary>
        /// 获取相册封面
        /// </summary>
        /// <param name="AlbumID">相册ID</param>
        /// <returns>相册封面路径</returns>
        public string CoverPath(int AlbumID)
        {
            // The self-join on AlbumID repeats each cover row once per photo in the album, but
            // ExecuteScalar reads only the first value.
            string sqlText = "Select a.[FilePath]  From [NT_Photo] a inner join [NT_Photo] b on b.AlbumID=a.AlbumID Where a.AlbumID=" + AlbumID + " and a.IsCover=1";
            object obj = DbHelper.ExecuteScalar(CommandType.Text, sqlText, null);
            // Convert.ToString turns null or DBNull into "", so an album with no IsCover=1 photo
            // gives an empty path.
            return Convert.ToString(obj);
        }

        /// <summary>
        /// 群组相册列表
        /// </summary>
        /// <param name="GroupID">群组ID</param>
        /// <returns>群组相册列表</returns>
        public List<AlbumInfo> GroupAlbumList(int GroupID)
        {
            List<AlbumInfo> list = new List<AlbumInfo>();
            // A group album is matched by its GroupID column, newest AlbumID first.
            string sqlText = "Select [AlbumID],[UserID],[Title],[Description],[ImagesCount],[CreateTime],[Privacy],[GroupID] From [NT_Album] Where [GroupID]=" + GroupID + " order by AlbumID desc";
            IDataReader rdr = DbHelper.ExecuteReader(CommandType.Text, sqlText, null);
            while (rdr.Read())
            {
                AlbumInfo info = new AlbumInfo();
                info.AlbumID = Convert.ToInt32(rdr["AlbumID"].ToString());
                info.UserID = Convert.ToInt32(rdr["UserID"].ToString());
                if (rdr["Title"] != DBNull.Value) info.Title = rdr["Title"].ToString();
                if (rdr["Description"] != DBNull.Value) info.Description = rdr["Description"].ToString();
                info.ImagesCount = Convert.ToInt32(rdr["ImagesCount"].ToString());
                info.CreateTime = Convert.ToDateTime(rdr["CreateTime"].ToString());
                info.Privacy = (EnumPrivacy)Convert.ToInt32(rdr["Privacy"].ToString());
                try
                {
                    info.GroupID = Convert.ToInt32(rdr["GroupID"].ToString());
                }
                catch
                {
                }
                list.Add(info);
            }
            rdr.Close();
            return list;
        }





        /// <summary>
        /// 获得SqlParameter
        /// </summary>
        /// <param name="Info">相册实体</param>
        /// <returns>SqlParameter</returns>
        private SqlParameter[] getParameters(AlbumInfo Info)
        {
            SqlParameter[] Params = new SqlParameter[]
                {            		
             new SqlParameter("@AlbumID", SqlDbType.Int, 4),
             new SqlParameter("@UserID", SqlDbType.Int, 4),
             new SqlParameter("@Title", SqlDbType.NVarChar,50),
             new SqlParameter("@Description", SqlDbType.NVarChar, 255),    
			 new SqlParameter("@ImagesCount", SqlDbType.Int, 4), 
             new SqlParameter("@CreateTime", SqlDbType.DateTime, 8),
             new SqlParameter("@Privacy", SqlDbType.Int, 4),
             new SqlParameter("@GroupID", SqlDbType.Int, 4)
                };

            Params[0].Value = Info.AlbumID;
            Params[1].Value = Info.UserID;
            Params[2].Value = Info.Title;
            Params[3].Value = Info.Description;
            // A null Description is sent as "" rather than null; Title is passed through
            // unchanged.
            if (Info.Description == null)
            {
                Params[3].Value = "";
            }
            
            Params[4].Value = Info.ImagesCount;
            Params[5].Value = Info.CreateTime;
            // Privacy is stored as its integer enum value, which Info casts back with
            // (EnumPrivacy).
            Params[6].Value = (int)Info.Privacy;
            Params[7].Value = Info.GroupID;

            return Params;
        }
    }
}

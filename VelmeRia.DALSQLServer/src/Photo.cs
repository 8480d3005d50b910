/*
 * Reads and writes photo rows in the photo table and keeps related tables in step: album image
 * counters, user portrait settings, user log entries, notices, comments and lasso rows. The
 * multi-step writes (Add, both Del overloads, SetCover) and the next/previous lookups each open
 * their own connection and transaction. On a SqlException they roll back and rethrow, and they
 * close the connection in finally if it is still open. Single statements and readers go through
 * DbHelper without a caller-held connection. The same column list and row-to-PhotoInfo mapping are
 * repeated in Info and every list method, so a schema change must touch each copy. PhotoType 1 is
 * handled as an album photo, and other values, queried as 0, as portraits, which decides filters
 * and side effects throughout.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.Config;
namespace VelmeRia.DALSQLServer
{
	/// <summary>
    /// 数据访问类:Photo
	/// </summary>
	public class Photo : DbBase, IPhoto
	{
        /// <summary>
        /// 插入一条照片记录
        /// </summary>
        /// <param name="Info">照片实体</param>
        /// <returns>返回新增的用户日志ID</returns>
		public int Add(PhotoInfo Info)
		{
            // The insert, album counter, cover flag, portrait update and user log all run on this
            // one transaction, so they commit or roll back together; the points update after
            // Commit sits outside it.
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                // One parameter array feeds the insert and the later album and user statements,
                // which bind @AlbumID and @UploadUser from it by name.
                SqlParameter[] prams = this.getParameters(Info);
                // The trailing Select @@IDENTITY returns the identity value just generated on this
                // connection, and that value becomes PhotoID for the cover, portrait and log steps
                // below.
                string strSql = "Insert Into [NT_Photo]([AlbumID],[UploadUser],[Description],[Views],[FileSize],[State],[IsCover],[Comments],[PostTime],[PostIP],[IsLock],[PhotoType],[Width],[Height],[FilePath]) Values(@AlbumID,@UploadUser,@Description,@Views,@FileSize,@State,@IsCover,@Comments,@PostTime,@PostIP,@IsLock,@PhotoType,@Width,@Height,@FilePath);Select @@IDENTITY";
                int PhotoID = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, prams));

                // The album counter is raised before it is read back below, so the value read
                // already includes this photo.
                strSql = "Update [NT_Album] set [ImagesCount]=[ImagesCount]+1 where [AlbumID]=@AlbumID";
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, prams);

                if (Info.PhotoType == 1)
                {
                    strSql = "Select [ImagesCount] from [NT_Album] where  [AlbumID]=@AlbumID";
                    // ImagesCount is the stored counter, not a row count, so this test depends on
                    // Add and Del keeping it in step with the photo rows.
                    int count = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, prams));
                    // A count of 1 means this is the album's first photo, e.g. an album at
                    // ImagesCount 0 goes to 1 and the new photo becomes its cover; at 2 or more
                    // the cover is left alone.
                    if (count == 1)
                    {
                        strSql = "Update  [NT_Photo] set iscover=1 where PhotoID=" + PhotoID;
                        DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);
                    }
                }

                //此处是为了屏蔽编译器的编译警告, 因为头像的ID实际上是不会去填充它的值的，从而使编译器误认为会产生空指针现象
                int UserLogID = 0;

                // Type 1 only gets an upload log entry; any other type also points the user's
                // Portrait column at the new photo and is logged as a portrait change.
                if (Info.PhotoType == 1)
                {
                    // UserLog comes from the base class and is handed the same transaction, and
                    // its returned ID is what Add finally returns.
                    UserLogID = this.UserLog(tran, EnumUserAction.UpLoadPhoto, Info.UploadUser, "上传了新照片", new int[] { PhotoID });
                }
                else
                {
                    // Portrait stores the photo's ID, not a file path; NonceHead reads it back as
                    // text.
                    strSql = "Update [NT_User] Set [Portrait]=" + PhotoID + " Where [UserID]=@UploadUser";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, prams);
                    UserLogID = this.UserLog(tran, EnumUserAction.UploadNewPortrait, Info.UploadUser, "更新了头像", new int[] { PhotoID });
                }

                // Commit comes first, so an exception from the points update below leaves the
                // photo saved rather than rolled back.
                tran.Commit();
                if (Info.PhotoType == 1)
                {
                    User user = new User();
                    // Only type-1 uploads reach this points update; portrait uploads skip it.
                    user.updateinte(Info.UploadUser, 2, 0, 0, "上传新照片");
                }
                // The return value is the user log ID, not the new PhotoID.
                return UserLogID;
            }
            catch (SqlException e)
            {
                // Rollback removes the inserted row and undoes the counter, cover and portrait
                // changes before the exception is rethrown.
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }            
		}


        /// <summary>
        /// 更新一条照片记录
        /// </summary>
        /// <param name="Info">照片实体</param>
        /// <returns></returns>
		public int Edit(PhotoInfo Info)
		{
            // Of the full parameter set only @Description, @IsCover, @AlbumID, @PhotoID and
            // @UploadUser are used. Matching on UploadUser as well as PhotoID means a photo that
            // belongs to another user is left unchanged and the affected-row count is 0.
            SqlParameter[] prams = this.getParameters(Info);
            string strSql = "Update [NT_Photo] Set [Description]=@Description,[IsCover]=@IsCover,[AlbumID]=@AlbumID Where [PhotoID]=@PhotoID And [UploadUser]=@UploadUser";
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, prams);
		}

        /// <summary>
        /// 增加一个点击数
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        /// <returns></returns>
        public int AddViews(int PhotoID)
        {
            // The increment happens inside one UPDATE, so no earlier read is needed; the result is
            // 1, or 0 when no photo has this ID.
            string strSql = "Update [NT_Photo] Set [Views]=[Views]+1 Where [PhotoID]=" + PhotoID;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, null);
        }

        /// <summary>
        /// 增加一个评论数
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        /// <returns></returns>
        public int AddComm(int PhotoID)
        {
            // Same single-statement increment as AddViews, on the Comments counter only.
            string strSql = "Update [NT_Photo] Set [Comments]=[Comments]+1 Where [PhotoID]=" + PhotoID;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, null);
        }

        /// <summary>
        /// 查看它的访问数量
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        /// <returns></returns>
        public int ViewsCount(int PhotoID)
        {
            string strSql = "Select [Views] From [NT_Photo] Where [PhotoID]=" + PhotoID;
            // ExecuteScalar gives null when no row matches and Convert.ToInt32(null) returns 0, so
            // a missing photo reads as 0 views.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, null));
        }

        /// <summary>
        /// 查看评论数量
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        /// <returns></returns>
        public int CommCount(int PhotoID)
        {
            string strSql = "Select [Comments] From [NT_Photo] Where [PhotoID]=" + PhotoID;
            // As in ViewsCount, a missing photo reads as 0 comments.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, null));
        }

        /// <summary>
        /// 删除某照片
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        /// <returns></returns>
		public int Del(int PhotoID)
		{
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            Photo cls = new Photo();
            // Info is read through a separate Photo instance outside this transaction, before the
            // photo row is removed, so AlbumID is still available for the album counter. If no row
            // exists, Info keeps the values of a freshly constructed PhotoInfo.
            PhotoInfo Info = cls.Info(PhotoID);
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                // The delete itself is logged with user 0.
                int UserLogID = this.UserLog(tran, EnumUserAction.DeletePhoto, 0, "删除相片", new int[] { PhotoID });
                // Locks two groups of log entries: lasso and interlocution entries whose
                // CorrespondInfo is the ID of one of this photo's lasso rows, and upload, portrait
                // and delete entries whose CorrespondInfo is the photo ID itself. The subquery
                // reads NT_PhotoLasso, so this must run before those lasso rows are deleted below.
                string strSql = "Update [NT_UserLog] Set [IsLock]=" + (int)EnumIsLock.True + " Where ([CorrespondInfo] In(Select [ID] From [NT_PhotoLasso] Where [PhotoID] =" + PhotoID + ") And ([ActionType]=" + (int)EnumUserAction.Lasso + " Or [ActionType]=" + (int)EnumUserAction.Interlocution + ")) Or ([CorrespondInfo]=" + PhotoID + " And ([ActionType]=" + (int)EnumUserAction.UpLoadPhoto + " Or [ActionType]=" + (int)EnumUserAction.UploadNewPortrait + " Or [ActionType]=" + (int)EnumUserAction.DeletePhoto + ")) ";
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                // Removes the upload notices whose Correspond points at this photo.
                strSql = "Delete From [NT_Notice] Where [MsgType]=" + (int)EnumNoticeType.UploadNewPhoto + " And [Correspond]=" + PhotoID;
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);
          
                // Child rows (comments, then lasso) are removed before the photo row they refer
                // to.
                strSql = "Delete From [NT_PhotoComment] Where [PhotoID]=" + PhotoID;
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                strSql = "Delete From [NT_PhotoLasso] Where [PhotoID]=" + PhotoID;
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                // The decrement runs whether or not the photo row still exists, using the AlbumID
                // read before the transaction began.
                strSql = "Update [NT_Album] set ImagesCount=ImagesCount-1 where AlbumID=" + Info.AlbumID + "";
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);


                // The photo row goes last; its affected-row count is what Del returns.
                strSql = "Delete From [NT_Photo] Where [PhotoID]=" + PhotoID;
                int rows = DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);
               
                tran.Commit();
                // Returns the photo rows deleted, 0 for a photo that is already gone.
                return rows;
            }
            catch (SqlException e)
            {
                // Rollback restores the log locks, notices, comments, lasso rows, counter and
                // photo row together.
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
		}

        /// <summary>
        /// 删除某照片
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        /// <param name="UploadUser">上传用户的ID</param>
        /// <returns></returns>
        public int Del(int PhotoID, int UploadUser)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            Photo cls = new Photo();
            // As in Del(int), the album ID is captured outside the transaction before the photo
            // row can disappear.
            PhotoInfo Info = cls.Info(PhotoID);
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                // The delete runs first and filters on the uploader, so res tells whether this
                // user owned the photo. Example: photo 10 uploaded by user 4 gives res 1 for
                // Del(10, 4) and the cleanup below runs; Del(10, 5) gives res 0 and nothing else
                // changes.
                string strSql = "Delete From [NT_Photo] Where [PhotoID]=" + PhotoID + " And [UploadUser]=" + UploadUser;
                int res = DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);
                if (res > 0)
                {
                    // The log ID returned here is not used; Del returns res instead.
                    this.UserLog(tran, EnumUserAction.DeletePhoto, 0, "删除相片", new int[] { PhotoID });

                    // Same locking conditions as in Del(int). It runs before the lasso rows are
                    // deleted because its subquery reads NT_PhotoLasso.
                    strSql = "Update [NT_UserLog] Set [IsLock]=" + (int)EnumIsLock.True + " Where ([CorrespondInfo] In(Select [ID] From [NT_PhotoLasso] Where [PhotoID] =" + PhotoID + ") And ([ActionType]=" + (int)EnumUserAction.Lasso + " Or [ActionType]=" + (int)EnumUserAction.Interlocution + ")) Or ([CorrespondInfo]=" + PhotoID + " And ([ActionType]=" + (int)EnumUserAction.UpLoadPhoto + " Or [ActionType]=" + (int)EnumUserAction.UploadNewPortrait + " Or [ActionType]=" + (int)EnumUserAction.DeletePhoto + ")) ";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                    // Unlike Del(int), the counter drops only after a confirmed delete, so a miss
                    // cannot push it down.
                    strSql = "Update [NT_Album] set ImagesCount=ImagesCount-1 where AlbumID=" + Info.AlbumID + "";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                    strSql = "Delete From [NT_Notice] where [MsgType]=" + (int)EnumNoticeType.UploadNewPhoto + " And [Correspond]=" + PhotoID;
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                    strSql = "Delete From [NT_PhotoComment] Where [PhotoID]=" + PhotoID;
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                    strSql = "Delete From [NT_PhotoLasso] Where [PhotoID]=" + PhotoID;
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                    
                }
                // Commit also runs when res is 0, and in that case the transaction holds no
                // changes.
                tran.Commit();
                // The points update runs after Commit, and only when a photo row was deleted.
                if (res > 0)
                {
                    User user = new User();
                    user.updateinte(UploadUser, 2, 0, 1, "删除照片");
                }
                return res;
            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// 取得当前用户的头像
        /// </summary>
        /// <param name="UserID">照片所有者</param>
        /// <returns></returns>
        public string NonceHead(int UserID)
        {
            string strSql = "Select [Portrait] From [NT_User] Where [UserID]=" + UserID;
            // Convert.ToString returns the stored photo ID as text, and an empty string when no
            // user row matches or Portrait is null.
            return Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, strSql, null));
        }

        /// <summary>
        /// 得到一实体对象
        /// </summary>
        /// <param name="PhotoID">照片ID</param>
        /// <returns></returns>
		public PhotoInfo Info(int PhotoID)
		{
            // The object is created before the query, so a missing photo still returns a non-null
            // PhotoInfo with constructor defaults rather than null.
            PhotoInfo Info = new PhotoInfo();
            string strSql = "Select [PhotoID],[AlbumID],[Description],[Views],[FileSize],[State],[IsCover],[Comments],[PostTime],[PostIP],[IsLock],[PhotoType],[Width],[Height],[UploadUser],[FilePath] From [NT_Photo] Where [PhotoID]=" + PhotoID;
            IDataReader Reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null);
            if (Reader.Read())
            {
                Info.PhotoID = Convert.ToInt32(Reader["PhotoID"].ToString());    //照片ID
                Info.AlbumID = Convert.ToInt32(Reader["AlbumID"].ToString());    //相册ID
                // Only Description, PostIP and FilePath are checked for DBNull; every other column
                // is converted directly and so is expected to be non-null.
                if (Reader["Description"] != DBNull.Value) Info.Description = Reader["Description"].ToString();             //照片描述
                Info.FileSize = Convert.ToInt32(Reader["FileSize"].ToString());      //文件大小
                Info.State = Convert.ToInt32(Reader["State"].ToString());      //可见度（1：所有人可见 2：搜自已可见 3：指定好友可见 4：凭密码可见）
                Info.IsCover = Convert.ToBoolean(Reader["IsCover"].ToString());    //是否设为封面
                Info.Comments = Convert.ToInt32(Reader["Comments"].ToString());      //评论数
                // PostTime is converted through its string form, formatted and parsed with the
                // current culture.
                Info.PostTime = Convert.ToDateTime(Reader["PostTime"].ToString());   //上传时间
                if (Reader["PostIP"] != DBNull.Value) Info.PostIP = Reader["PostIP"].ToString();             //上传IP地址
                // The bit column's text ("True" or "False") is parsed to bool, turned into 1 or 0,
                // then cast to EnumIsLock; e.g. "True" gives true, then 1, then (EnumIsLock)1.
                Info.IsLock = (EnumIsLock)Convert.ToInt32(Convert.ToBoolean(Reader["IsLock"].ToString()));  //是否锁定
                Info.PhotoType = Convert.ToInt32(Reader["PhotoType"].ToString());    //图片类型
                Info.Width = Convert.ToInt32(Reader["Width"].ToString());       //图片宽度
                Info.Height = Convert.ToInt32(Reader["Height"].ToString());      //图片高度
                Info.UploadUser = Convert.ToInt32(Reader["UploadUser"].ToString());  //上传用户ID
                Info.Views = Convert.ToInt32(Reader["Views"].ToString());     //查看次数
                if (Reader["FilePath"] != DBNull.Value) Info.FilePath = Reader["FilePath"].ToString();       //图片硬盘路径
            }
            // The reader is disposed after at most one row, since PhotoID selects a single photo.
            Reader.Dispose();
            return Info;
		}

        /// <summary>
        /// 得到照片实体列表
        /// </summary>
        /// <param name="AlbumID">相片ID</param>
        /// <param name="UserID">用户ID</param>
        /// <returns></returns>
        public List<PhotoInfo> InfoList(int AlbumID, int UserID)
        {
            // Only unlocked type-1 rows are returned, newest ID first. Zero for AlbumID or UserID
            // means no filter on that column: (5, 0) yields "... PhotoType=1  and [AlbumID]=5
            // order by [PhotoID] desc", and (0, 0) returns every unlocked type-1 photo.
            string strSql = "Select [PhotoID],[AlbumID],[Description],[Views],[FileSize],[State],[IsCover],[Comments],[PostTime],[PostIP],[IsLock],[PhotoType],[Width],[Height],[UploadUser],[FilePath] From [NT_Photo] where IsLock=0 and PhotoType=1 ";
            if (AlbumID != 0)
            {
                strSql += " and [AlbumID]=" + AlbumID;
            }
            if (UserID != 0)
            {
                strSql += " and [UploadUser]=" + UserID;
            }
            strSql += " order by [PhotoID] desc";
            List<PhotoInfo> infoArr = new List<PhotoInfo>();
            IDataReader Reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null);
            // Each row gets its own PhotoInfo, filled with the same mapping as Info; no matching
            // rows gives an empty list.
            while (Reader.Read())
            {
                PhotoInfo Info = new PhotoInfo();
                Info.PhotoID = Convert.ToInt32(Reader["PhotoID"].ToString());    //照片ID
                Info.AlbumID = Convert.ToInt32(Reader["AlbumID"].ToString());    //相册ID
                if (Reader["Description"] != DBNull.Value) Info.Description = Reader["Description"].ToString();             //照片描述
                Info.FileSize = Convert.ToInt32(Reader["FileSize"].ToString());      //文件大小
                Info.State = Convert.ToInt32(Reader["State"].ToString());      //可见度（1：所有人可见 2：搜自已可见 3：指定好友可见 4：凭密码可见）
                Info.IsCover = Convert.ToBoolean(Reader["IsCover"].ToString());    //是否设为封面
                Info.Comments = Convert.ToInt32(Reader["Comments"].ToString());      //评论数
                Info.PostTime = Convert.ToDateTime(Reader["PostTime"].ToString());   //上传时间
                if (Reader["PostIP"] != DBNull.Value) Info.PostIP = Reader["PostIP"].ToString();             //上传IP地址
                Info.IsLock = (EnumIsLock)Convert.ToInt32(Convert.ToBoolean(Reader["IsLock"].ToString()));  //是否锁定
                Info.PhotoType = Convert.ToInt32(Reader["PhotoType"].ToString());    //图片类型
                Info.Width = Convert.ToInt32(Reader["Width"].ToString());       //图片宽度
                Info.Height = Convert.ToInt32(Reader["Height"].ToString());      //图片高度
                Info.UploadUser = Convert.ToInt32(Reader["UploadUser"].ToString());  //上传用户ID
                Info.Views = Convert.ToInt32(Reader["Views"].ToString());     //查看次数
                if (Reader["FilePath"] != DBNull.Value) Info.FilePath = Reader["FilePath"].ToString();       //图片硬盘路径
                infoArr.Add(Info);
            }
            Reader.Dispose();
            return infoArr;
        }

        /// <summary>
        /// 得到照片实体列表
        /// </summary>
        /// <param name="AlbumID">相片ID</param>
        /// <returns></returns>
        public List<PhotoInfo> InfoList(int AlbumID)
        {
            string strSql = "Select [PhotoID],[AlbumID],[Description],[Views],[FileSize],[State],[IsCover],[Comments],[PostTime],[PostIP],[IsLock],[PhotoType],[Width],[Height],[UploadUser],[FilePath] From [NT_Photo] where IsLock=0 and PhotoType=1 ";
        
            // Unlike the two-argument overload, the album filter is always applied, so 0 matches
            // only rows whose AlbumID is 0.
            strSql += " and [AlbumID]=" + AlbumID;
           
            strSql += " order by [PhotoID] desc";
            List<PhotoInfo> infoArr = new List<PhotoInfo>();
            IDataReader Reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null);
            while (Reader.Read())
            {
                PhotoInfo Info = new PhotoInfo();
                Info.PhotoID = Convert.ToInt32(Reader["PhotoID"].ToString());    //照片ID
                Info.AlbumID = Convert.ToInt32(Reader["AlbumID"].ToString());    //相册ID
                if (Reader["Description"] != DBNull.Value) Info.Description = Reader["Description"].ToString();             //照片描述
                Info.FileSize = Convert.ToInt32(Reader["FileSize"].ToString());      //文件大小
                Info.State = Convert.ToInt32(Reader["State"].ToString());      //可见度（1：所有人可见 2：搜自已可见 3：指定好友可见 4：凭密码可见）
                Info.IsCover = Convert.ToBoolean(Reader["IsCover"].ToString());    //是否设为封面
                Info.Comments = Convert.ToInt32(Reader["Comments"].ToString());      //评论数
                Info.PostTime = Convert.ToDateTime(Reader["PostTime"].ToString());   //上传时间
                if (Reader["PostIP"] != DBNull.Value) Info.PostIP = Reader["PostIP"].ToString();             //上传IP地址
                Info.IsLock = (EnumIsLock)Convert.ToInt32(Convert.ToBoolean(Reader["IsLock"].ToString()));  //是否锁定
                Info.PhotoType = Convert.ToInt32(Reader["PhotoType"].ToString());    //图片类型
                Info.Width = Convert.ToInt32(Reader["Width"].ToString());       //图片宽度
                Info.Height = Convert.ToInt32(Reader["Height"].ToString());      //图片高度
                Info.UploadUser = Convert.ToInt32(Reader["UploadUser"].ToString());  //上传用户ID
                Info.Views = Convert.ToInt32(Reader["Views"].ToString());     //查看次数
                if (Reader["FilePath"] != DBNull.Value) Info.FilePath = Reader["FilePath"].ToString();       //图片硬盘路径
                infoArr.Add(Info);
            }
            Reader.Dispose();
            return infoArr;
        }

        /// <summary>
        /// 得到照片实体列表
        /// </summary>
        /// <param name="AlbumID">相片ID</param>
        /// <param name="UserID">用户ID</param>
        /// <returns></returns>
        public List<PhotoInfo> HeadInfoList(int AlbumID, int UserID)
        {
            // Same zero-means-no-filter rule as InfoList(int, int), but only unlocked type-0 rows
            // are selected.
            string strSql = "Select [PhotoID],[AlbumID],[Description],[Views],[FileSize],[State],[IsCover],[Comments],[PostTime],[PostIP],[IsLock],[PhotoType],[Width],[Height],[UploadUser],[FilePath] From [NT_Photo] where IsLock=0 and PhotoType=0 ";
            if (AlbumID != 0)
            {
                strSql += " and [AlbumID]=" + AlbumID;
            }
            if (UserID != 0)
            {
                strSql += " and [UploadUser]=" + UserID;
            }
            strSql += " order by [PhotoID] desc";
            List<PhotoInfo> infoArr = new List<PhotoInfo>();
            IDataReader Reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null);
            while (Reader.Read())
            {
                PhotoInfo Info = new PhotoInfo();
                Info.PhotoID = Convert.ToInt32(Reader["PhotoID"].ToString());    //照片ID
                Info.AlbumID = Convert.ToInt32(Reader["AlbumID"].ToString());    //相册ID
                if (Reader["Description"] != DBNull.Value) Info.Description = Reader["Description"].ToString();             //照片描述
                Info.FileSize = Convert.ToInt32(Reader["FileSize"].ToString());      //文件大小
                Info.State = Convert.ToInt32(Reader["State"].ToString());      //可见度（1：所有人可见 2：搜自已可见 3：指定好友可见 4：凭密码可见）
                Info.IsCover = Convert.ToBoolean(Reader["IsCover"].ToString());    //是否设为封面
                Info.Comments = Convert.ToInt32(Reader["Comments"].ToString());      //评论数
                Info.PostTime = Convert.ToDateTime(Reader["PostTime"].ToString());   //上传时间
                if (Reader["PostIP"] != DBNull.Value) Info.PostIP = Reader["PostIP"].ToString();             //上传IP地址
                Info.IsLock = (EnumIsLock)Convert.ToInt32(Convert.ToBoolean(Reader["IsLock"].ToString()));  //是否锁定
                Info.PhotoType = Convert.ToInt32(Reader["PhotoType"].ToString());    //图片类型
                Info.Width = Convert.ToInt32(Reader["Width"].ToString());       //图片宽度
                Info.Height = Convert.ToInt32(Reader["Height"].ToString());      //图片高度
                Info.UploadUser = Convert.ToInt32(Reader["UploadUser"].ToString());  //上传用户ID
                Info.Views = Convert.ToInt32(Reader["Views"].ToString());     //查看次数
                if (Reader["FilePath"] != DBNull.Value) Info.FilePath = Reader["FilePath"].ToString();       //图片硬盘路径
                infoArr.Add(Info);
            }
            Reader.Dispose();
            return infoArr;
        }

        /// <summary>
        /// 设置SQL参数
        /// </summary>
        /// <param name="Info">照片实体</param>
        /// <returns>返回IDataParameter参数数组</returns>
        private SqlParameter[] getParameters(PhotoInfo Info)
        {
            // The parameter names must match the @ placeholders in Add and Edit, because SQL
            // Server binds by name rather than by array position.
            SqlParameter[] Param = new SqlParameter[18];    //定义参数数组对象
            //依次对每个参数进行赋值
            Param[0] = new SqlParameter("@PhotoID", SqlDbType.Int, 4);
            Param[0].Value = Info.PhotoID;
            Param[1] = new SqlParameter("@AlbumID", SqlDbType.Int, 4);
            Param[1].Value = Info.AlbumID;
            Param[2] = new SqlParameter("@Description", SqlDbType.NVarChar, 1000);
            Param[2].Value = Info.Description;
            Param[3] = new SqlParameter("@Views", SqlDbType.Int, 4);
            Param[3].Value = Info.Views;
            Param[4] = new SqlParameter("@FilePath", SqlDbType.NVarChar, 255);
            Param[4].Value = Info.FilePath;
            Param[5] = new SqlParameter("@FileSize", SqlDbType.Int, 4);
            Param[5].Value = Info.FileSize;
            Param[6] = new SqlParameter("@State", SqlDbType.Int, 4);
            Param[6].Value = Info.State;
            Param[7] = new SqlParameter("@IsCover", SqlDbType.Bit);
            Param[7].Value = Info.IsCover;
            Param[8] = new SqlParameter("@Comments", SqlDbType.Int, 4);
            Param[8].Value = Info.Comments;
            // PostTime goes in as a DateTime parameter, so no string formatting is involved on the
            // write path.
            Param[9] = new SqlParameter("@PostTime", SqlDbType.DateTime, 8);
            Param[9].Value = Info.PostTime;
            Param[10] = new SqlParameter("@PostIP", SqlDbType.VarChar, 15);
            Param[10].Value = Info.PostIP;
            Param[11] = new SqlParameter("@IsLock", SqlDbType.Bit);
            Param[11].Value = Info.IsLock;
            Param[12] = new SqlParameter("@PhotoType", SqlDbType.Int, 4);
            Param[12].Value = Info.PhotoType;
            Param[13] = new SqlParameter("@Width", SqlDbType.Int, 4);
            Param[13].Value = Info.Width;
            Param[14] = new SqlParameter("@Height", SqlDbType.Int, 4);
            Param[14].Value = Info.Height;
            Param[15] = new SqlParameter("@UploadUser", SqlDbType.Int, 4);
            Param[15].Value = Info.UploadUser;
            return Param;
        }

        /// <summary>
        /// 相片集总数
        /// </summary>
        /// <param name="photoID"></param>
        /// <returns></returns>
        public int PhotoCount(int photoID)
        {
            // Counts every row in the same album as photoID, locked and type-0 rows included. A
            // missing photo makes the subquery NULL, nothing matches, and the count is 0.
            string strSql = "select Count(*) from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ")";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, null));
        }

        /// <summary>
        /// 下一张相片
        /// </summary>
        /// <param name="photoID"></param>
        /// <returns></returns>
        public int NextPhotoID(int photoID)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            // Both lookups run on this one connection and transaction, so the fallback query reads
            // within the same transaction as the first.
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                int phid = 0;
                string strSql;
                object obj;
                // Looks for the nearest higher ID in the same album; with album IDs 3, 7 and 9,
                // NextPhotoID(7) returns 9.
                strSql = "select  top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ") and PhotoID>" + photoID + " order by PhotoID asc";

                obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                // ExecuteScalar gives null when no row matches, so both null and DBNull count as
                // "no next photo".
                if (!Convert.IsDBNull(obj) && obj != null)
                {
                    phid = Convert.ToInt32(obj);
                }
                else
                {
                    // Wrap-around: with IDs 3, 7 and 9, NextPhotoID(9) finds no higher ID and
                    // returns 3. In a one-photo album the photo's own ID comes back, and a missing
                    // photo yields 0.
                    strSql = "select  top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ")  order by PhotoID asc";

                    obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                    if (!Convert.IsDBNull(obj) && obj != null)
                    {
                        phid = Convert.ToInt32(obj);
                    }

                }
                tran.Commit();
                return phid;
            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// 上一张相片
        /// </summary>
        /// <param name="photoID"></param>
        /// <returns></returns>
        public int PrePhotoID(int photoID)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                int phid = 0;
                string strSql;
                object obj;
                // Mirrors NextPhotoID in descending order: with IDs 3, 7 and 9, PrePhotoID(7)
                // returns 3.
                strSql = "select top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ") and PhotoID<" + photoID + " order by PhotoID desc";

                obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                if (!Convert.IsDBNull(obj) && obj != null)
                {
                    phid = Convert.ToInt32(obj);
                }
                else
                {
                    // Wrap-around to the highest ID in the album: PrePhotoID(3) returns 9.
                    strSql = "select  top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ")  order by PhotoID desc";

                    obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                    if (!Convert.IsDBNull(obj) && obj != null)
                    {
                        phid = Convert.ToInt32(obj);
                    }

                }
                tran.Commit();
                return phid;

            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }


        /// <summary>
        /// 当前相片是第几号
        /// </summary>
        /// <param name="photoID"></param>
        /// <returns></returns>
        public int TheNumber(int photoID)
        {
            int number = 0;
            // Walks the album in ascending ID order with no lock or type filter, matching
            // PhotoCount, so together they give an "n of total" position.
            string strSql = "select PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ") order by PhotoID asc";
            IDataReader Reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null);
            while (Reader.Read())
            {
                number++;
                // The count stops at the match and gives a 1-based position: with IDs 3, 7 and 9,
                // TheNumber(9) returns 3. A missing photo yields no rows and returns 0.
                if (Convert.ToInt32(Reader[0]) == photoID)
                {
                    break;
                }
            }
            Reader.Dispose();
            return number;
        }

        /// <summary>
        /// 设为相册封面
        /// </summary>
        /// <param name="photoID"></param>
        public void SetCover(int photoID, int UserID, bool tf)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                // The given photo is flagged first, then every other photo in its album is
                // cleared, leaving it as the album's only cover; the second statement excludes
                // photoID, so the two steps do not conflict.
                string strSql = "update [NT_Photo] set Iscover=(1) where PhotoID=" + photoID + "";
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                strSql = "update [NT_Photo] set Iscover=(0) where PhotoID<>" + photoID + " and AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ")";
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                // When tf is true, the same photo also becomes the user's portrait; UserID is used
                // only in this step.
                if (tf)
                {
                    strSql = "Update [NT_User] Set [Portrait]=" + photoID + " Where [UserID]=" + UserID;
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);
                }

                tran.Commit();
            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }

        }

        /// <summary>
        /// 锁定该图片，只允许管理者对其加锁解锁
        /// </summary>
        /// <param name="PhotoID"></param>
        /// <returns></returns>
        public int Lock(int PhotoID)
        {
            // Only sets the lock; the result is 1, or 0 when no photo has this ID.
            string strSql = "update [NT_Photo] set IsLock=(1) where PhotoID=" + PhotoID;
            return DbHelper.ExecuteNonQuery(CommandType.Text, strSql, null);
        }

        /// <summary>
        /// 头像张数
        /// </summary>
        /// <param name="PhotoID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int HeadCount(int PhotoID, int UserID)
        {
            // Counts this user's type-0 rows across all albums, with no lock filter.
            string strSql = "select count(*) from [NT_Photo] where PhotoType=0 and UploadUser=" + UserID;
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, null));
        }

        /// <summary>
        /// 下一张头像
        /// </summary>
        /// <param name="photoID"></param>
        public int NextPhotoID(int photoID, int UserID)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                int phid = 0;
                string strSql;
                object obj;
                // Same wrap-around as NextPhotoID(int), limited to this user's type-0 rows in the
                // album of photoID; with no such row at all, 0 is returned.
                strSql = "select  top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ") and PhotoID>" + photoID + "  and PhotoType=0 and UploadUser=" + UserID + " order by PhotoID asc";

                obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                if (!Convert.IsDBNull(obj) && obj != null)
                {
                    phid = Convert.ToInt32(obj);
                }
                else
                {
                    strSql = "select  top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ")  and PhotoType=0 and UploadUser=" + UserID + " order by PhotoID asc";

                    obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                    if (!Convert.IsDBNull(obj) && obj != null)
                    {
                        phid = Convert.ToInt32(obj);
                    }

                }
                tran.Commit();
                return phid;
            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// 上一张头像
        /// </summary>
        /// <param name="photoID"></param>
        /// <returns></returns>
        public int PrePhotoID(int photoID, int UserID)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            SqlTransaction tran = conn.BeginTransaction();
            try
            {
                int phid = 0;
                string strSql;
                object obj;
                // Mirrors NextPhotoID(int, int) in descending order, wrapping to the user's
                // highest type-0 ID in the album.
                strSql = "select top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ") and PhotoID<" + photoID + " and PhotoType=0 and UploadUser=" + UserID + " order by PhotoID desc";

                obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                if (!Convert.IsDBNull(obj) && obj != null)
                {
                    phid = Convert.ToInt32(obj);
                }
                else
                {
                    strSql = "select  top 1 PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ") and PhotoType=0 and UploadUser=" + UserID + "  order by PhotoID desc";

                    obj = DbHelper.ExecuteScalar(tran, CommandType.Text, strSql, null);
                    if (!Convert.IsDBNull(obj) && obj != null)
                    {
                        phid = Convert.ToInt32(obj);
                    }

                }
                tran.Commit();
                return phid;

            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        /// <summary>
        /// 当前头像是第几号
        /// </summary>
        /// <param name="photoID"></param>
        /// <returns></returns>
        public int TheNumber(int photoID, int UserID)
        {
            int number = 0;
            // PhotoID<= takes the photo itself, so the result is its 1-based place among the user's
            // portraits in that album, for example 1 for the first portrait.
            string strSql = "select PhotoID from [NT_Photo] where AlbumID=(select AlbumID from [NT_Photo] where PhotoID=" + photoID + ") and PhotoID<=" + photoID + " and PhotoType=0 and UploadUser=" + UserID + "  order by PhotoID asc";
            IDataReader Reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null);
            while (Reader.Read())
            {
                // Because the query stops at PhotoID<=photoID, the match is the last row, so the
                // loop count equals the number of rows read.
                number++;
                if (Convert.ToInt32(Reader[0]) == photoID)
                {
                    break;
                }
            }
            Reader.Dispose();
            return number;
        }

        /// <summary>
        /// 得到圈子的照片
        /// </summary>
        /// <param name="GroupID"></param>
        /// <returns></returns>
        public List<PhotoInfo> GroupInfoList(int GroupID)
        {
            // Returns at most 12 of the newest unlocked type-1 photos from albums whose GroupID
            // matches; a group with no albums gives an empty list.
            string strSql = "Select top 12 [PhotoID],[AlbumID],[Description],[Views],[FileSize],[State],[IsCover],[Comments],[PostTime],[PostIP],[IsLock],[PhotoType],[Width],[Height],[UploadUser],[FilePath] From [NT_Photo] where IsLock=0 and PhotoType=1 ";
            strSql += " and AlbumID in (select AlbumID from NT_Album where GroupID=" + GroupID + ")";
            strSql += " order by [PhotoID] desc";
            List<PhotoInfo> infoArr = new List<PhotoInfo>();
            IDataReader Reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null);
            while (Reader.Read())
            {
                PhotoInfo Info = new PhotoInfo();
                Info.PhotoID = Convert.ToInt32(Reader["PhotoID"].ToString());    //照片ID
                Info.AlbumID = Convert.ToInt32(Reader["AlbumID"].ToString());    //相册ID
                if (Reader["Description"] != DBNull.Value) Info.Description = Reader["Description"].ToString();             //照片描述
                Info.FileSize = Convert.ToInt32(Reader["FileSize"].ToString());      //文件大小
                Info.State = Convert.ToInt32(Reader["State"].ToString());      //可见度（1：所有人可见 2：搜自已可见 3：指定好友可见 4：凭密码可见）
                Info.IsCover = Convert.ToBoolean(Reader["IsCover"].ToString());    //是否设为封面
                Info.Comments = Convert.ToInt32(Reader["Comments"].ToString());      //评论数
                Info.PostTime = Convert.ToDateTime(Reader["PostTime"].ToString());   //上传时间
                if (Reader["PostIP"] != DBNull.Value) Info.PostIP = Reader["PostIP"].ToString();             //上传IP地址
                Info.IsLock = (EnumIsLock)Convert.ToInt32(Convert.ToBoolean(Reader["IsLock"].ToString()));  //是否锁定
                Info.PhotoType = Convert.ToInt32(Reader["PhotoType"].ToString());    //图片类型
                Info.Width = Convert.ToInt32(Reader["Width"].ToString());       //图片宽度
                Info.Height = Convert.ToInt32(Reader["Height"].ToString());      //图片高度
                Info.UploadUser = Convert.ToInt32(Reader["UploadUser"].ToString());  //上传用户ID
                Info.Views = Convert.ToInt32(Reader["Views"].ToString());     //查看次数
                if (Reader["FilePath"] != DBNull.Value) Info.FilePath = Reader["FilePath"].ToString();       //图片硬盘路径
                infoArr.Add(Info);
            }
            Reader.Dispose();
            return infoArr;
        }
	}
}

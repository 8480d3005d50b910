/*
 * Stores and lists photo tags, which are rectangles (PosX, PosY, PosW, PosH) on a photo that mark
 * one person (FriendID) and are made by UserID. Add and Del each open their own connection and
 * transaction, so the tag row, the NT_UserLog entry and, for Add, the notification change
 * together; on a SqlException they roll back and rethrow. The five readers share one
 * row-to-PhotoLassoInfo mapping, and all but Info skip rows whose IsLock is set. getParameters
 * builds the one parameter array that Add uses for both its duplicate check and its insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.DALProfile;

namespace VelmeRia.DALSQLServer
{
	/// <summary>
	/// 数据访问类:PhotoLasso
	/// </summary>
	public class PhotoLasso : DbBase, IPhotoLasso
	{
		/// <summary>
		/// Returns 0 without writing anything when the photo already tags this friend; otherwise it
		/// inserts the tag, logs, notifies and returns the UserLog result. Example: if PhotoID 30
		/// with FriendID 5 already exists, the method returns 0 and the transaction commits with no
		/// change.
		/// </summary>
		public int Add(PhotoLassoInfo Info)
		{
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction tran = cn.BeginTransaction();
            try
            {
                SqlParameter[] parameters = this.getParameters(Info);
                // The whole parameter array is passed, but the query references only @PhotoID and
                // @FriendID; the others are declared and not used.
                string sql = "select Count(*) from [NT_PhotoLasso] where PhotoID=@PhotoID and FriendID=@FriendID";
                int isExist = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, sql, parameters));
                if (isExist > 0)
                {
                    // Committing before the early return ends the transaction properly, even
                    // though nothing was written.
                    tran.Commit();
                    return 0;
                }
                sql = "Insert Into [NT_PhotoLasso]([PhotoID],[FriendID],[UserID],[PosX],[PosY],[PosW],[PosH],[PostTime],[PostIP],[IsLock],[Description])Values(@PhotoID,@FriendID,@UserID,@PosX,@PosY,@PosW,@PosH,@PostTime,@PostIP,@IsLock,@Description)";
                // The insert goes through ExecuteScalar and its result is discarded. @ID is in the
                // array but not in the column list.
                DbHelper.ExecuteScalar(tran, CommandType.Text, sql, parameters);
                int re = 0;
                // Tagging oneself and tagging someone else differ only in the log text and the
                // notification type. Both branches pass PhotoID and FriendID to UserLog, and Del
                // matches on that pair later to hide the entry.
                if (Info.FriendID == Info.UserID)
                {
                    re = UserLog(tran, EnumUserAction.照片, Info.UserID, "在照片中圈了自己", Info.PhotoID, Info.FriendID);
                    Notify(tran, EnumNotifyType.圈属于你, Info.UserID, Info.FriendID, "在照片中圈了自己", Info.PhotoID);
                }
                else
                {
                    re = UserLog(tran, EnumUserAction.照片, Info.UserID, "在照片中被圈了出来。", Info.PhotoID, Info.FriendID);
                    // The tagger's ID is written into the message as a {UserID=n} token, so user
                    // 12 gives {UserID=12}.
                    Notify(tran, EnumNotifyType.圈了出来, Info.UserID, Info.FriendID, "在照片中被{UserID=" + Info.UserID + "}圈了出来", Info.PhotoID);
                }
                tran.Commit();
                return re;
            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
		}
        /// <summary>
        /// Deletes tag ID when UserID made it or FriendID is the one tagged, then hides the
        /// matching log rows: the tag's own (photo and tagged friend, as Add wrote it) and this
        /// deletion's. The log write and the hiding run even when no row was deleted.
        /// </summary>
        public int Del(int ID, int UserID, int FriendID)
        {
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction tran = cn.BeginTransaction();
            try
            {
                // Reads the photo before the delete removes the row. A missing ID yields 0, and
                // the photo-log match below then uses PhotoID 0.
                int PhotoID = Convert.ToInt32(DbHelper.ExecuteScalar(tran, CommandType.Text, "Select [PhotoID] From [NT_PhotoLasso] Where [ID]=@ID", new SqlParameter("@ID", ID)));
                //删除圈人记录
                string sql = "Delete From [NT_PhotoLasso] Where [ID]=" + ID + " And ([UserID]=" + UserID + " Or [FriendID]=" + FriendID + ")";
                // Example: tag 7 made by user 3 that tags user 5 is removed by Del(7, 3, x) or by
                // Del(7, y, 5), but not by Del(7, 4, 6).
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql);

                // The tag ID goes in the slot where Add passed PhotoID, and the update below tells
                // the two kinds apart by ActionType.
                int re = UserLog(tran, EnumUserAction.删除圈人, UserID, "删除圈人", ID, FriendID);

                //删除圈人日志
                sql = "Update [NT_UserLog] Set [IsLock]=" + 1 + " Where ([CorrespondInfo]=" + ID + " And [ActionType]=" + (int)EnumUserAction.删除圈人 + ") Or ([CorrespondInfo]=@PhotoID And [CorreUserID]=@FriendID And [ActionType]=" + (int)EnumUserAction.照片 + ")";
                // This runs after UserLog in the same transaction, so the new delete-log row
                // already exists and is locked too. Example: tag 7 on photo 30 that tags friend 5
                // locks delete logs with CorrespondInfo 7 and photo logs with CorrespondInfo 30
                // and CorreUserID 5.
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, new SqlParameter("@PhotoID", PhotoID), new SqlParameter("@FriendID", FriendID));

                tran.Commit();
                return re;
            }
            catch (SqlException e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }
		/// <summary>
		/// When no tag has this ID, the method returns a PhotoLassoInfo with untouched default
		/// fields, not null.
		/// </summary>
		public PhotoLassoInfo Info(int ID)
		{
            PhotoLassoInfo Info = new PhotoLassoInfo();
            string sql = "Select [ID],[PhotoID],[FriendID],[UserID],[PosX],[PosY],[PosW],[PosH],[PostTime],[PostIP],[IsLock],[Description] From [NT_PhotoLasso] Where [ID]=" + ID;

            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql);
            if (dr.Read())
            {
                Info.ID = Convert.ToInt32(dr["ID"].ToString());
                Info.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                Info.FriendID = Convert.ToInt32(dr["FriendID"].ToString());
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                Info.PosX = Convert.ToInt32(dr["PosX"].ToString());
                Info.PosY = Convert.ToInt32(dr["PosY"].ToString());

                // A NULL PosW or PosH becomes an empty string, which Convert.ToInt32 rejects. The
                // catch leaves the defaults in place, and a failing PosW also leaves PosH unread.
                try
                {
                    Info.PosW = Convert.ToInt32(dr["PosW"].ToString());
                    Info.PosH = Convert.ToInt32(dr["PosH"].ToString());
                }
                catch { }

                // Going through ToString means the date text is parsed back with the current
                // culture.
                Info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());

                if (dr["PostIP"] != DBNull.Value)
                    Info.PostIP = dr["PostIP"].ToString();

                // A bit column reads as a bool whose ToString is "True" or "False". The lowercase
                // compare maps a set bit to 屏蔽 and anything else to 正常.
                if (dr["IsLock"].ToString().ToLower() == "true")
                {
                    Info.IsLock = EnumIsLock.屏蔽;
                }
                else
                {
                    Info.IsLock = EnumIsLock.正常;
                }

                if (dr["Description"] != DBNull.Value)
                    Info.Description = dr["Description"].ToString();

            }
            // The reader is disposed only after a normal finish; every reader below ends the same
            // way.
            dr.Dispose();
            return Info;
		}
        /// <summary>
        /// Lists the visible tags on one photo. Because of the IsLock=(0) filter, every item
        /// returned maps to 正常. The mapping repeats Info's, so a column change has to be made in
        /// all five readers.
        /// </summary>
        public List<PhotoLassoInfo> InfoList(int PhotoID)
        {
            List<PhotoLassoInfo> List = new List<PhotoLassoInfo>();
            string sql = "Select [ID],[PhotoID],[FriendID],[UserID],[PosX],[PosY],[PosW],[PosH],[PostTime],[PostIP],[IsLock],[Description] From [NT_PhotoLasso] Where IsLock=(0) and [PhotoID]=" + PhotoID;

            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql);
            while (dr.Read())
            {
                PhotoLassoInfo Info = new PhotoLassoInfo();
                Info.ID = Convert.ToInt32(dr["ID"].ToString());
                Info.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                Info.FriendID = Convert.ToInt32(dr["FriendID"].ToString());
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                Info.PosX = Convert.ToInt32(dr["PosX"].ToString());
                Info.PosY = Convert.ToInt32(dr["PosY"].ToString());

                try
                {
                    Info.PosW = Convert.ToInt32(dr["PosW"].ToString());
                    Info.PosH = Convert.ToInt32(dr["PosH"].ToString());
                }
                catch { }

                Info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());

                if (dr["PostIP"] != DBNull.Value)
                    Info.PostIP = dr["PostIP"].ToString();

                if (dr["IsLock"].ToString().ToLower() == "true")
                {
                    Info.IsLock = EnumIsLock.屏蔽;
                }
                else
                {
                    Info.IsLock = EnumIsLock.正常;
                }

                if (dr["Description"] != DBNull.Value)
                    Info.Description = dr["Description"].ToString();

                List.Add(Info);
            }
            dr.Dispose();
            return List;
        }
        /// <summary>
        /// Uses the same mapping for the visible tags on every photo whose NT_Photo row has this
        /// AlbumID. An album with no photos gives an empty list.
        /// </summary>
        public List<PhotoLassoInfo> AlbumLasso(int AlbumID)
        {
            List<PhotoLassoInfo> List = new List<PhotoLassoInfo>();
            string sql = "Select [ID],[PhotoID],[FriendID],[UserID],[PosX],[PosY],[PosW],[PosH],[PostTime],[PostIP],[IsLock],[Description] From [NT_PhotoLasso] Where  IsLock=(0) and [PhotoID] in (Select PhotoID from [NT_Photo] where AlbumID=" + AlbumID + ")";

            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql);
            while (dr.Read())
            {
                PhotoLassoInfo Info = new PhotoLassoInfo();
                Info.ID = Convert.ToInt32(dr["ID"].ToString());
                Info.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                Info.FriendID = Convert.ToInt32(dr["FriendID"].ToString());
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                Info.PosX = Convert.ToInt32(dr["PosX"].ToString());
                Info.PosY = Convert.ToInt32(dr["PosY"].ToString());

                try
                {
                    Info.PosW = Convert.ToInt32(dr["PosW"].ToString());
                    Info.PosH = Convert.ToInt32(dr["PosH"].ToString());
                }
                catch { }

                Info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());

                if (dr["PostIP"] != DBNull.Value)
                    Info.PostIP = dr["PostIP"].ToString();

                if (dr["IsLock"].ToString().ToLower() == "true")
                {
                    Info.IsLock = EnumIsLock.屏蔽;
                }
                else
                {
                    Info.IsLock = EnumIsLock.正常;
                }

                if (dr["Description"] != DBNull.Value)
                    Info.Description = dr["Description"].ToString();

                List.Add(Info);
            }
            dr.Dispose();
            return List;
        }
        /// <summary>
        /// Returns visible tags whose tagged person appears as FriendID in UserID's NT_Friend rows,
        /// whoever made the tag and whoever owns the photo.
        /// </summary>
        public List<PhotoLassoInfo> FriendInfoList(int UserID)
        {
            List<PhotoLassoInfo> List = new List<PhotoLassoInfo>();
            string sql = "Select [ID],[PhotoID],[FriendID],[UserID],[PosX],[PosY],[PosW],[PosH],[PostTime],[PostIP],[IsLock],[Description] From [NT_PhotoLasso] Where  IsLock=(0) and [FriendID] in (select FriendID from [NT_Friend] where UserID=" + UserID + ")";

            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql);
            while (dr.Read())
            {
                PhotoLassoInfo Info = new PhotoLassoInfo();
                Info.ID = Convert.ToInt32(dr["ID"].ToString());
                Info.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                Info.FriendID = Convert.ToInt32(dr["FriendID"].ToString());
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                Info.PosX = Convert.ToInt32(dr["PosX"].ToString());
                Info.PosY = Convert.ToInt32(dr["PosY"].ToString());

                try
                {
                    Info.PosW = Convert.ToInt32(dr["PosW"].ToString());
                    Info.PosH = Convert.ToInt32(dr["PosH"].ToString());
                }
                catch { }

                Info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());

                if (dr["PostIP"] != DBNull.Value)
                    Info.PostIP = dr["PostIP"].ToString();

                if (dr["IsLock"].ToString().ToLower() == "true")
                {
                    Info.IsLock = EnumIsLock.屏蔽;
                }
                else
                {
                    Info.IsLock = EnumIsLock.正常;
                }

                if (dr["Description"] != DBNull.Value)
                    Info.Description = dr["Description"].ToString();

                List.Add(Info);
            }
            dr.Dispose();
            return List;
        }
        /// <summary>
        /// isSelf splits the tags of UserID by uploader: true keeps the photos UserID uploaded, and
        /// false keeps the photos others uploaded. Example: user 5, tagged on photo 30 (own) and
        /// photo 31 (someone else's), gets 30 for true and 31 for false.
        /// </summary>
        public List<PhotoLassoInfo> UserInfoList(int UserID,bool isSelf)
        {
            List<PhotoLassoInfo> List = new List<PhotoLassoInfo>();
            string sql = string.Empty;
            if(isSelf)
                sql = "Select [ID],[PhotoID],[FriendID],[UserID],[PosX],[PosY],[PosW],[PosH],[PostTime],[PostIP],[IsLock],[Description] From [NT_PhotoLasso] Where  IsLock=(0) and [FriendID]=" + UserID + " and PhotoID in (select PhotoID from [NT_Photo] where UploadUser=" + UserID + " )";
            else
                sql = "Select [ID],[PhotoID],[FriendID],[UserID],[PosX],[PosY],[PosW],[PosH],[PostTime],[PostIP],[IsLock],[Description] From [NT_PhotoLasso] Where  IsLock=(0) and [FriendID]=" + UserID + " and PhotoID not in (select PhotoID from [NT_Photo] where UploadUser=" + UserID + " )";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql);
            while (dr.Read())
            {
                PhotoLassoInfo Info = new PhotoLassoInfo();
                Info.ID = Convert.ToInt32(dr["ID"].ToString());
                Info.PhotoID = Convert.ToInt32(dr["PhotoID"].ToString());
                Info.FriendID = Convert.ToInt32(dr["FriendID"].ToString());
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                Info.PosX = Convert.ToInt32(dr["PosX"].ToString());
                Info.PosY = Convert.ToInt32(dr["PosY"].ToString());

                try
                {
                    Info.PosW = Convert.ToInt32(dr["PosW"].ToString());
                    Info.PosH = Convert.ToInt32(dr["PosH"].ToString());
                }
                catch { }

                Info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());

                if (dr["PostIP"] != DBNull.Value)
                    Info.PostIP = dr["PostIP"].ToString();

                if (dr["IsLock"].ToString().ToLower() == "true")
                {
                    Info.IsLock = EnumIsLock.屏蔽;
                }
                else
                {
                    Info.IsLock = EnumIsLock.正常;
                }

                if (dr["Description"] != DBNull.Value)
                    Info.Description = dr["Description"].ToString();

                List.Add(Info);
            }
            dr.Dispose();
            return List;
        }

        #region private
        private SqlParameter[] getParameters(PhotoLassoInfo Info)
        {
            SqlParameter[] parameters = {
                        new SqlParameter("@ID", SqlDbType.Int,4),
                        new SqlParameter("@PhotoID", SqlDbType.Int,4),
                        new SqlParameter("@FriendID", SqlDbType.Int,4),
                        new SqlParameter("@UserID", SqlDbType.Int,4),
                        new SqlParameter("@PosX", SqlDbType.Int,4),
                        new SqlParameter("@PosY", SqlDbType.Int,4),
                        new SqlParameter("@PostTime", SqlDbType.DateTime,8),
                        new SqlParameter("@PostIP", SqlDbType.VarChar,15),
                        new SqlParameter("@IsLock", SqlDbType.Bit),
                        new SqlParameter("@Description", SqlDbType.NVarChar,50),
                        new SqlParameter("@PosW", SqlDbType.Int,4),
                        new SqlParameter("@PosH", SqlDbType.Int,4)
            };
            parameters[0].Value = Info.ID;
            parameters[1].Value = Info.PhotoID;
            parameters[2].Value = Info.FriendID;
            parameters[3].Value = Info.UserID;
            parameters[4].Value = Info.PosX;
            parameters[5].Value = Info.PosY;

            parameters[6].Value = Info.PostTime;
            parameters[7].Value = Info.PostIP;
            // IsLock is sent as the enum's integer value for the Bit column, and the readers map a
            // set bit back to 屏蔽.
            parameters[8].Value = (int)Info.IsLock;
            parameters[9].Value = Info.Description;
            parameters[10].Value = Info.PosW;
            parameters[11].Value = Info.PosH;

            return parameters;
        }
        #endregion
	}
}

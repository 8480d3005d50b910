/*
 * Stores and reads car clubs in SQL Server. A new club is created together with its linked group,
 * group type, album and membership rows, and clubs can be edited, deleted with their topic data,
 * and locked or recommended by flag updates. Add and both Del overloads run every statement on one
 * connection and pass a single SqlTransaction to each DbHelper call, committing at the end and
 * rolling back on SqlException. Every other method calls DbHelper without a transaction.
 * getParameters builds the named parameter array shared by Add's club insert and by Edit, and the
 * read methods map each NT_CarClub or NT_Photo row into a model object by converting every column
 * through its string form.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.Config;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// CarClub
    /// </summary>
    public class CarClub : DbBase, ICarClub
    {
        #region Create

        /// <summary>
        /// 创建群俱乐部
        /// </summary>
        /// <returns>新建车会的ID</returns>
        public int Add(CarClubInfo Info)
        {
            // Group, group type (0, 未分类), group member, album, club and club member are written in
            // one transaction, so a SqlException at any step rolls back every earlier insert and no
            // half-built club is left behind.
            using (SqlConnection Conn = new SqlConnection(DBConfig.CnString))
            {
                Conn.Open();
                // The transaction is bound to Conn, so every DbHelper call below must receive
                // Trans for its statement to run inside the same unit of work.
                SqlTransaction Trans = Conn.BeginTransaction();

                try
                {
                    #region 参数

                    // Only the club insert further down uses this array. It names a subset of the
                    // parameters, and its GroupID is taken from the group row created just below
                    // rather than from Info.GroupID.
                    SqlParameter[] prams = getParameters(Info);

                    #endregion

                    #region 新建群组

                    // @GroupName has size 15 while the club's @clubName has size 100. A string
                    // parameter with a set Size is sent cut to that many characters, so a long
                    // club name is stored shortened on the group row.
                    SqlParameter[] prams1 = new SqlParameter[] {
						new SqlParameter("@GroupName", SqlDbType.NVarChar, 15),
                        new SqlParameter("@UserID", SqlDbType.Int, 4),
						new SqlParameter("@NetWork",SqlDbType.Int,4),
						new SqlParameter("@Portrait",SqlDbType.NVarChar,255),
						new SqlParameter("@Publicity",SqlDbType.Int,4),
						new SqlParameter("@PostTime",SqlDbType.DateTime,8),
						new SqlParameter("@PostIP",SqlDbType.NVarChar,15)
					};
                    prams1[0].Value = Info.clubName;
                    prams1[1].Value = Info.UserID;
                    // The group's NetWork column is filled from the club's Province value.
                    prams1[2].Value = Info.Province;
                    // This fixed default portrait path is what GetClubPic later returns for the
                    // club, by following the club's GroupID to this group row.
                    prams1[3].Value = "/images/grouppic.jpg";
                    prams1[4].Value = 0;
                    prams1[5].Value = System.DateTime.Now;
                    prams1[6].Value = Public.GetClientIP();
                    // Members starts at 1 to count the creator, who is inserted as a member below.
                    // Bulletin reuses the group name, and State starts at 0.
                    string sql1 = "Insert Into [NT_UserGroup]([GroupName],[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],[State],[PostTime],[PostIP])";
                    sql1 += " Values(@GroupName,@UserID,1,@GroupName,@NetWork,@Portrait,@Publicity,0,@PostTime,@PostIP);";
                    // The batch ends with Select @@IDENTITY, so ExecuteScalar returns the identity
                    // generated for the group row, which Convert.ToInt32 turns into an int.
                    sql1 += "Select @@IDENTITY";
                    int GroupID = Convert.ToInt32(DbHelper.ExecuteScalar(Trans, CommandType.Text, sql1, prams1));
                    // Every club's group is filed under group type 0.
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, "Insert Into [Nt_GroupType]([GroupID],[Type]) Values(@GroupID,0)", new SqlParameter[] { new SqlParameter("@GroupID", GroupID) });

                    #endregion

                    #region 群组成员

                    string sql2 = "Insert Into [NT_GroupMember]([GroupID],[UserID],[JoinTime],[Grade]) ";
                    // The creator joins the group with Grade 0. JoinTime is written into the SQL
                    // text as DateTime.Now formatted by the current culture, so SQL Server must be
                    // able to parse that format.
                    sql2 += "Values(" + GroupID + "," + Info.UserID + ",'" + System.DateTime.Now + "',0)";
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql2, null);

                    #endregion

                    #region 群相册

                    // Each new group gets one album titled and described with the club name. The
                    // album starts with zero images and Privacy 0, and it is linked by the new
                    // GroupID.
                    SqlParameter[] prams2 = new SqlParameter[] {
						new SqlParameter("@UserID", SqlDbType.Int, 4),
                        new SqlParameter("@Title",SqlDbType.NVarChar,50),
						new SqlParameter("@Description",SqlDbType.NVarChar,255),
						new SqlParameter("@ImagesCount",SqlDbType.Int,4),
						new SqlParameter("@CreateTime",SqlDbType.DateTime,8),
						new SqlParameter("@Privacy",SqlDbType.Int,4),
						new SqlParameter("@GroupID",SqlDbType.Int,4)
					};
                    prams2[0].Value = Info.UserID;
                    prams2[1].Value = Info.clubName;
                    prams2[2].Value = Info.clubName;
                    prams2[3].Value = 0;
                    prams2[4].Value = System.DateTime.Now;
                    prams2[5].Value = 0;
                    prams2[6].Value = GroupID;
                    string sql3 = "Insert Into [NT_Album]([UserID],[Title],[Description],[ImagesCount],[CreateTime],[Privacy],[GroupID]) ";
                    sql3 += "Values(@UserID,@Title,@Description,@ImagesCount,@CreateTime,@Privacy,@GroupID);";
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql3, prams2);

                    #endregion

                    #region 创建车会

                    string sql4 = "Insert Into [NT_CarClub]([UserID],[clubName],[clubDesc],[clubAnnounce],[ischeck],[GroupID],[privacyFlag],";
                    sql4 += "[Province],[City],[CreatTime],[isLock],[isRec]) Values(@UserID,@clubName,@clubDesc,@clubAnnounce,@ischeck,";
                    // The new group's id is concatenated as a numeric literal. This ties the club
                    // row to the group created in this same transaction.
                    sql4 += GroupID + ",@privacyFlag,@Province,@City,@CreatTime,@isLock,@isRec);Select @@IDENTITY";
                    // The club's identity becomes the method's return value once the commit
                    // succeeds.
                    int ClubID = Convert.ToInt32(DbHelper.ExecuteScalar(Trans, CommandType.Text, sql4, prams));

                    #endregion

                    #region 车会成员

                    string sql5 = "Insert Into [NT_CarClubUser]([UserID],[ClubID],[isAdmin],[State]) Values(";
                    // The creator is recorded as a club member with isAdmin 1 and State 0.
                    sql5 += Info.UserID + "," + ClubID + ",1,0)";
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql5, null);

                    #endregion

                    //提交
                    Trans.Commit();

                    //返回
                    return ClubID;
                }
                catch (SqlException e)
                {
                    // Only SqlException is caught here. For any other exception the using block
                    // closes the connection, and closing a SqlConnection rolls back a transaction
                    // that is still pending.
                    Trans.Rollback();
                    // The caller still sees the failure after the rollback.
                    throw e;
                }
                finally
                {
                    // Close is also reached on the success path after Commit. The using block then
                    // disposes the already closed connection.
                    if (Conn.State == ConnectionState.Open) { Conn.Close(); }
                }
            }
        }

        /// <summary>
        /// 修改车会
        /// </summary>
        /// <returns>0=修改失败,1=修改成功</returns>
        public int Edit(CarClubInfo Info)
        {
            // Edit uses only @clubDesc, @clubAnnounce, @privacyFlag, @Province, @City, @id and
            // @UserID from this array, so the name, flags and GroupID stay unchanged.
            SqlParameter[] prams = getParameters(Info);

            string sql = "Update [NT_CarClub] Set [clubDesc]=@clubDesc,[clubAnnounce]=@clubAnnounce,[privacyFlag]=@privacyFlag,[Province]=@Province,[City]=@City ";
            // Matching on both id and UserID limits edits to the owner. For example, Info.id 5
            // with UserID 9 against a club owned by user 7 updates nothing and returns 0.
            sql += "Where [id]=@id And [UserID]=@UserID";
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, prams));
        }

        #endregion

        #region 删除车会

        /// <summary>
        /// 删除车会
        /// </summary>
        /// <returns>0=删除失败,1=删除成功</returns>
        public int Del(int ID)
        {
            using (SqlConnection Conn = new SqlConnection(DBConfig.CnString))
            {
                Conn.Open();
                // Child rows are deleted before their parents, all in one transaction, so a
                // failure part way restores everything.
                SqlTransaction Trans = Conn.BeginTransaction();

                try
                {
                    #region 话题评论

                    // Topic comments and topic members are found through a subquery on NT_CarATC.
                    // They must be removed while the club's topics still exist, or the subquery
                    // would match nothing.
                    string sql0 = "Delete From [NT_CarATCComment] Where [ATCID] In (Select [HID] From [NT_CarATC] Where [CID]=" + ID + ")";
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql0, null);

                    #endregion

                    #region 话题成员

                    string sql01 = "Delete From [NT_CarATCMember] Where [HID] In (Select [HID] From [NT_CarATC] Where [CID]=" + ID + ")";
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql01, null);

                    #endregion

                    #region 话题日历

                    string sql02 = "Delete From [NT_CarATCCal] Where [CID]=" + ID;
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql02, null);

                    #endregion

                    #region 车会话题

                    // Topics are removed only after the comment, member and calendar rows that
                    // refer to them.
                    string sql1 = "Delete From [NT_CarATC] Where [CID]=" + ID;
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql1, null);

                    #endregion

                    #region 车会成员

                    // Membership rows go before the club row they reference.
                    string sql2 = "Delete From [NT_CarClubUser] Where [ClubID]=" + ID;
                    DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql2, null);
                    string sql3 = "Delete From [NT_CarClub] Where [id]=" + ID;
                    int I = DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql3, null);

                    #endregion

                    //提交
                    Trans.Commit();

                    //返回
                    return I;
                }
                catch (SqlException e)
                {
                    Trans.Rollback();
                    throw e;
                }
                finally
                {
                    if (Conn.State == ConnectionState.Open) { Conn.Close(); }
                }
            }
        }

        /// <summary>
        /// 删除车会
        /// </summary>
        /// <returns>0=删除失败,1=成功删除</returns>
        public int Del(int ID, int UserID)
        {
            using (SqlConnection Conn = new SqlConnection(DBConfig.CnString))
            {
                Conn.Open();
                SqlTransaction Trans = Conn.BeginTransaction();

                try
                {
                    // Ownership is checked inside the transaction, on the same connection as the
                    // deletes that depend on it.
                    string sql = "Select Count([id]) From [NT_CarClub] Where [id]=" + ID + " And [UserID]=" + UserID;
                    int i = Convert.ToInt32(DbHelper.ExecuteScalar(Trans, CommandType.Text, sql, null));

                    // If the user does not own the club, nothing is deleted, the empty transaction
                    // commits and 0 is returned.
                    if (i > 0)
                    {
                        #region 话题评论

                        // The cascade order matches the single-argument Del: topic comments and
                        // members first, then calendar entries, topics, memberships and finally
                        // the club.
                        string sql0 = "Delete From [NT_CarATCComment] Where [ATCID] In (Select [HID] From [NT_CarATC] Where [CID]=" + ID + ")";
                        DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql0, null);

                        #endregion

                        #region 话题成员

                        string sql01 = "Delete From [NT_CarATCMember] Where [HID] In (Select [HID] From [NT_CarATC] Where [CID]=" + ID + ")";
                        DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql01, null);

                        #endregion

                        #region 话题日历

                        string sql02 = "Delete From [NT_CarATCCal] Where [CID]=" + ID;
                        DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql02, null);

                        #endregion

                        #region 车会话题

                        string sql1 = "Delete From [NT_CarATC] Where [CID]=" + ID;
                        DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql1, null);

                        #endregion

                        #region 车会成员

                        string sql2 = "Delete From [NT_CarClubUser] Where [ClubID]=" + ID;
                        DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql2, null);
                        string sql3 = "Delete From [NT_CarClub] Where [id]=" + ID;
                        DbHelper.ExecuteNonQuery(Trans, CommandType.Text, sql3, null);

                        #endregion
                    }

                    //提交
                    Trans.Commit();

                    //返回
                    return i;
                }
                catch (SqlException e)
                {
                    Trans.Rollback();
                    throw e;
                }
                finally
                {
                    if (Conn.State == ConnectionState.Open) { Conn.Close(); }
                }
            }

        }

        #endregion

        #region 管理 - 锁定/解锁/推荐/取消推荐

        /// <summary>
        /// 锁定
        /// </summary>
        /// <returns>0=失败,1=成功</returns>
        public int Lock(int ID)
        {
            // The update returns the affected row count, which is 0 when no club has this id.
            // UnLock, Rec and UnRec follow the same pattern with a different column or value.
            string sql = "Update [NT_CarClub] Set [IsLock]=1 Where [ID]=" + ID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, null));
        }

        /// <summary>
        /// 解锁
        /// </summary>
        /// <returns>0=失败,1=成功</returns>
        public int UnLock(int ID)
        {
            string sql = "Update [NT_CarClub] Set [IsLock]=0 Where [ID]=" + ID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, null));
        }

        /// <summary>
        /// 推荐
        /// </summary>
        /// <returns>0=失败,1=成功</returns>
        public int Rec(int ID)
        {
            // isRec 1 marks a club for RecommendClubList, which selects only rows with isRec=1.
            string sql = "Update [NT_CarClub] Set [isRec]=1 Where [ID]=" + ID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, null));
        }

        /// <summary>
        /// 取消推荐
        /// </summary>
        /// <returns>0=失败,1=成功</returns>
        public int UnRec(int ID)
        {
            string sql = "Update [NT_CarClub] Set [isRec]=0 Where [ID]=" + ID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, null));
        }

        #endregion

        #region Get/GetModel

        /// <summary>
        /// 获取车会Info
        /// </summary>
        public CarClubInfo Info(int ID)
        {
            // When no row matches, this object is returned as constructed, not null, so callers
            // must tell a missing club from a real one by its fields.
            CarClubInfo Info = new CarClubInfo();

            string sql = "Select [id],[clubName],[clubDesc],[clubAnnounce],[ischeck],[GroupID],[privacyFlag],[Province],[City],[CreatTime],[isLock],[isRec],[UserID] From [NT_CarClub] Where [id]=" + ID;
            using (IDataReader read = DbHelper.ExecuteReader(CommandType.Text, sql, null))
            {
                if (read.Read())
                {
                    // Only the three text columns are checked for DBNull. The numeric and date
                    // columns must be non-null, because DBNull.ToString() yields an empty string
                    // and Convert.ToInt32 of an empty string throws a FormatException.
                    Info.id = Convert.ToInt32(read["id"].ToString());
                    if (read["clubName"] != DBNull.Value) { Info.clubName = read["clubName"].ToString(); }
                    if (read["clubDesc"] != DBNull.Value) { Info.clubDesc = read["clubDesc"].ToString(); }
                    if (read["clubAnnounce"] != DBNull.Value) { Info.clubAnnounce = read["clubAnnounce"].ToString(); }
                    // ischeck is stored as an int and cast to the same EnumIsLock type that isLock
                    // uses.
                    Info.ischeck = (EnumIsLock)Convert.ToInt32(read["ischeck"].ToString());
                    Info.GroupID = Convert.ToInt32(read["GroupID"].ToString());
                    Info.privacyFlag = (EnumCarClubPrivacy)Convert.ToInt32(read["privacyFlag"].ToString());
                    Info.Province = Convert.ToInt32(read["Province"].ToString());
                    Info.City = Convert.ToInt32(read["City"].ToString());
                    // The date is converted to text and back, so both conversions use the current
                    // culture's date format.
                    Info.CreatTime = Convert.ToDateTime(read["CreatTime"].ToString());
                    Info.isLock = (EnumIsLock)Convert.ToInt32(read["isLock"].ToString());
                    Info.isRec = Convert.ToInt32(read["isRec"].ToString());
                    Info.UserID = Convert.ToInt32(read["UserID"].ToString());
                }
                // The reader is closed explicitly before the using block disposes it.
                read.Close();
            }

            return Info;
        }

        /// <summary>
        /// 获取推荐车会
        /// </summary>
        public List<CarClubInfo> RecommendClubList()
        {
            List<CarClubInfo> Infos = new List<CarClubInfo>();

            // The query has no ORDER BY, so recommended clubs come back in whatever order the
            // server returns them.
            string sql = "Select [id],[clubName],[clubDesc],[clubAnnounce],[ischeck],[GroupID],[privacyFlag],[Province],[City],[CreatTime],[isLock],[isRec],[UserID] From [NT_CarClub]  where isRec=1 ";
            using (IDataReader read = DbHelper.ExecuteReader(CommandType.Text, sql, null))
            {
                while (read.Read())
                {
                    CarClubInfo Info = new CarClubInfo();
                    Info.id = Convert.ToInt32(read["id"].ToString());
                    if (read["clubName"] != DBNull.Value) { Info.clubName = read["clubName"].ToString(); }
                    if (read["clubDesc"] != DBNull.Value) { Info.clubDesc = read["clubDesc"].ToString(); }
                    if (read["clubAnnounce"] != DBNull.Value) { Info.clubAnnounce = read["clubAnnounce"].ToString(); }
                    Info.ischeck = (EnumIsLock)Convert.ToInt32(read["ischeck"].ToString());
                    Info.GroupID = Convert.ToInt32(read["GroupID"].ToString());
                    Info.privacyFlag = (EnumCarClubPrivacy)Convert.ToInt32(read["privacyFlag"].ToString());
                    Info.Province = Convert.ToInt32(read["Province"].ToString());
                    Info.City = Convert.ToInt32(read["City"].ToString());
                    Info.CreatTime = Convert.ToDateTime(read["CreatTime"].ToString());
                    Info.isLock = (EnumIsLock)Convert.ToInt32(read["isLock"].ToString());
                    Info.isRec = Convert.ToInt32(read["isRec"].ToString());
                    Info.UserID = Convert.ToInt32(read["UserID"].ToString());
                    Infos.Add(Info);
                }
                read.Close();
            }

            return Infos;
        }

        /// <summary>
        /// 按车会查询获取车会图片
        /// </summary>
        public string GetClubPic(int clubID)
        {
            SqlParameter pram1 = new SqlParameter("@clubID", SqlDbType.Int, 4);
            pram1.Value = clubID;

            // The subquery maps the club to its GroupID, and the outer query reads that group's
            // Portrait, which Add sets to the default image path.
            string sql = "select Portrait from NT_UserGroup where Groupid=(select groupid from NT_CarClub where id=@clubID)";

            string x = string.Empty;
            try
            {
                // If no row matches, ExecuteScalar yields null and Convert.ToString(null) gives an
                // empty string.
                x = Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, sql, pram1));

            }
            catch
            {

            }

            return x;
        }

        /// <summary>
        /// 最新照片
        /// </summary>
        public List<PhotoInfo> NewPhotos(int num)
        {
            List<PhotoInfo> Infos = new List<PhotoInfo>();
            // num is placed directly after TOP, so it must be a positive integer. The selected
            // columns come from the photo table only.
            string sql = "Select top " + num + " [PhotoID],[AlbumID],[Description],[Views],[FileSize],[State],[IsCover],[Comments],[PostTime],[PostIP],[IsLock],[PhotoType],[Width],";
            // Only photos in albums belonging to a club's group, or in albums referenced by topic
            // calendar entries, qualify. The union merges both album id sets.
            sql += "[Height],[UploadUser],[FilePath] From [NT_Photo] where AlbumID in ((select AlbumID from Nt_Album where GroupID in (select GroupID from NT_carClub)) ";
            // Ordering by PhotoID descending puts the newest photos first, assuming ids grow with
            // each upload.
            sql += "union (select AlbumID from nt_CarAtcCal)) order by [PhotoID] desc ";
            using (IDataReader read = DbHelper.ExecuteReader(CommandType.Text, sql, null))
            {
                while (read.Read())
                {
                    PhotoInfo Info = new PhotoInfo();
                    Info.PhotoID = Convert.ToInt32(read["PhotoID"].ToString());
                    Info.AlbumID = Convert.ToInt32(read["AlbumID"].ToString());
                    if (read["Description"] != DBNull.Value) { Info.Description = read["Description"].ToString(); }
                    Info.FileSize = Convert.ToInt32(read["FileSize"].ToString());
                    Info.State = Convert.ToInt32(read["State"].ToString());
                    // The bit column reads back as "True" or "False", which Convert.ToBoolean
                    // accepts.
                    Info.IsCover = Convert.ToBoolean(read["IsCover"].ToString());
                    Info.Comments = Convert.ToInt32(read["Comments"].ToString());
                    Info.PostTime = Convert.ToDateTime(read["PostTime"].ToString());
                    if (read["PostIP"] != DBNull.Value) { Info.PostIP = read["PostIP"].ToString(); }
                    // IsLock is converted from bit to bool, then to 0 or 1, then to the enum. For
                    // example, bit 1 becomes "True", then true, then 1.
                    Info.IsLock = (EnumIsLock)Convert.ToInt32(Convert.ToBoolean(read["IsLock"].ToString()));
                    Info.PhotoType = Convert.ToInt32(read["PhotoType"].ToString());
                    Info.Width = Convert.ToInt32(read["Width"].ToString());
                    Info.Height = Convert.ToInt32(read["Height"].ToString());
                    Info.UploadUser = Convert.ToInt32(read["UploadUser"].ToString());
                    Info.Views = Convert.ToInt32(read["Views"].ToString());
                    if (read["FilePath"] != DBNull.Value) { Info.FilePath = read["FilePath"].ToString(); }
                    Infos.Add(Info);
                }
                // This reader is disposed rather than closed. Either call releases it before the
                // using block ends.
                read.Dispose();
            }

            return Infos;
        }

        /// <summary>
        /// 查询最新车会群组
        /// </summary>
        public List<CarClubInfo> NewClub(int num)
        {
            List<CarClubInfo> Infos = new List<CarClubInfo>();
            string all = string.Empty;
            // num 0 means no limit. For example, num 5 gives "Select  top 5  [id],..." and num 0
            // returns every club.
            if (num != 0) { all = " top " + num + " "; }
            // Ordering by id descending lists the most recently created clubs first.
            string sql = "Select " + all + " [id],[clubName],[clubDesc],[clubAnnounce],[ischeck],[GroupID],[privacyFlag],[Province],[City],[CreatTime],[isLock],[isRec],[UserID] From [NT_CarClub]  order by id desc ";
            using (IDataReader read = DbHelper.ExecuteReader(CommandType.Text, sql, null))
            {
                while (read.Read())
                {
                    CarClubInfo Info = new CarClubInfo();
                    Info.id = Convert.ToInt32(read["id"].ToString());
                    if (read["clubName"] != DBNull.Value) { Info.clubName = read["clubName"].ToString(); }
                    if (read["clubDesc"] != DBNull.Value) { Info.clubDesc = read["clubDesc"].ToString(); }
                    if (read["clubAnnounce"] != DBNull.Value) { Info.clubAnnounce = read["clubAnnounce"].ToString(); }
                    Info.ischeck = (EnumIsLock)Convert.ToInt32(read["ischeck"].ToString());
                    Info.GroupID = Convert.ToInt32(read["GroupID"].ToString());
                    Info.privacyFlag = (EnumCarClubPrivacy)Convert.ToInt32(read["privacyFlag"].ToString());
                    Info.Province = Convert.ToInt32(read["Province"].ToString());
                    Info.City = Convert.ToInt32(read["City"].ToString());
                    Info.CreatTime = Convert.ToDateTime(read["CreatTime"].ToString());
                    Info.isLock = (EnumIsLock)Convert.ToInt32(read["isLock"].ToString());
                    Info.isRec = Convert.ToInt32(read["isRec"].ToString());
                    Info.UserID = Convert.ToInt32(read["UserID"].ToString());
                    Infos.Add(Info);
                }
                read.Close();
            }

            return Infos;
        }

        /// <summary>
        /// 我的车会
        /// </summary>
        public List<CarClubInfo> MyClub(int UserID, int num)
        {
            List<CarClubInfo> Infos = new List<CarClubInfo>();
            string all = string.Empty;
            if (num != 0) { all = " top " + num + " "; }
            // Clubs are picked through NT_CarClubUser membership, so any member role counts, not
            // only the creator stored in NT_CarClub.UserID.
            string sql = "Select " + all + " [id],[clubName],[clubDesc],[clubAnnounce],[ischeck],[GroupID],[privacyFlag],[Province],[City],[CreatTime],[isLock],[isRec],[UserID] From [NT_CarClub]  where id in (select clubid from NT_CarClubUser where userid=" + UserID + ") order by id desc ";

            using (IDataReader read = DbHelper.ExecuteReader(CommandType.Text, sql, null))
            {
                while (read.Read())
                {
                    CarClubInfo Info = new CarClubInfo();
                    Info.id = Convert.ToInt32(read["id"].ToString());
                    if (read["clubName"] != DBNull.Value) { Info.clubName = read["clubName"].ToString(); }
                    if (read["clubDesc"] != DBNull.Value) { Info.clubDesc = read["clubDesc"].ToString(); }
                    if (read["clubAnnounce"] != DBNull.Value) { Info.clubAnnounce = read["clubAnnounce"].ToString(); }
                    Info.ischeck = (EnumIsLock)Convert.ToInt32(read["ischeck"].ToString());
                    Info.GroupID = Convert.ToInt32(read["GroupID"].ToString());
                    Info.privacyFlag = (EnumCarClubPrivacy)Convert.ToInt32(read["privacyFlag"].ToString());
                    Info.Province = Convert.ToInt32(read["Province"].ToString());
                    Info.City = Convert.ToInt32(read["City"].ToString());
                    Info.CreatTime = Convert.ToDateTime(read["CreatTime"].ToString());
                    Info.isLock = (EnumIsLock)Convert.ToInt32(read["isLock"].ToString());
                    Info.isRec = Convert.ToInt32(read["isRec"].ToString());
                    Info.UserID = Convert.ToInt32(read["UserID"].ToString());
                    Infos.Add(Info);
                }
                read.Close();
            }

            return Infos;
        }
        #endregion

        #region 方法

        /// <summary>
        /// 创建顶端 捆绑参数
        /// </summary>
        private SqlParameter[] getParameters(CarClubInfo Info)
        {
            // Each index assigned below must match its position in this array, because the values
            // are set by index while the SQL statements refer to them by name.
            SqlParameter[] prams = new SqlParameter[]{
				new SqlParameter("@id", SqlDbType.Int,4),
				new SqlParameter("@clubName", SqlDbType.NVarChar,100),
				new SqlParameter("@clubDesc", SqlDbType.NVarChar,2000),
				new SqlParameter("@clubAnnounce", SqlDbType.NVarChar,200),
				new SqlParameter("@ischeck",SqlDbType.Int,4),
				new SqlParameter("@GroupID",SqlDbType.Int,4),
				new SqlParameter("@privacyFlag",SqlDbType.Int,4),
				new SqlParameter("@Province",SqlDbType.Int,4),
				new SqlParameter("@City",SqlDbType.Int,4),
				new SqlParameter("@CreatTime",SqlDbType.DateTime,8),
				new SqlParameter("@isLock",SqlDbType.Int,4),
				new SqlParameter("@isRec",SqlDbType.Int,4),
				new SqlParameter("@UserID",SqlDbType.Int,4)};

            prams[0].Value = Info.id;
            prams[1].Value = Info.clubName;
            prams[2].Value = Info.clubDesc;
            prams[3].Value = Info.clubAnnounce;
            // ischeck is assigned as read from Info, while privacyFlag and isLock are cast to int
            // explicitly before being sent as Int parameters.
            prams[4].Value = Info.ischeck;
            prams[5].Value = Info.GroupID;
            prams[6].Value = (int)Info.privacyFlag;
            prams[7].Value = Info.Province;
            prams[8].Value = Info.City;
            // Add inserts this value as the creation time, so the caller must set it. The default
            // DateTime value lies before 1753, which is outside the range of the SQL Server
            // datetime type.
            prams[9].Value = Info.CreatTime;
            prams[10].Value = (int)Info.isLock;
            prams[11].Value = Info.isRec;
            prams[12].Value = Info.UserID;

            return prams;
        }

        #endregion
    }
}

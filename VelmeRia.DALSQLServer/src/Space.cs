/*
 * Reads and writes a member's personal-space data in SQL Server: profile details, contact privacy,
 * education and career entries, wall messages, visits, the vocation dictionary, activity log
 * entries and space templates. Reads go through a fixed table of parameterized queries keyed by an
 * integer flag, so a caller picks a query by number and always binds the one @ID value. Writes
 * that touch more than one table run on one connection and transaction, and roll back together
 * when a SqlException occurs. Profile updates with their activity log entry work this way, as do
 * wall messages with their notification. Text values pass through TextParam. The only column names
 * built into SQL text at run time come from a fixed list or must match a letters-only pattern.
 * Most write methods reduce the affected-row count to 1 or 0, while a few return the raw count or
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 个人空间：资料、隐私、教育、工作、学校、行业、访客、留言、空间模板
    /// </summary>
    public class Space : DbBase, ISpace
    {
        /// <summary>
        /// getUserInfo 各 flag 的查询，@ID 为传入的 Id (用户、日志、相册、相片等的 ID，见各行说明)
        /// </summary>
        private static readonly Dictionary<int, string> InfoSql = new Dictionary<int, string>()
        {
            // 0 用户基本资料 (性别、星座、家乡、行业为文字；Pro/citys 为所在省市 ID，Province/City 为其名称)
            { 0, "Select u.UserID,u.UserName,u.Email,u.integral,u.Province As Pro,pa.Name As Province,u.City As citys,ca.Name As City,p.FilePath As Photo,"
                + "Case i.Sex When 1 Then N'男' When 0 Then N'女' Else N'' End As Sex,i.Birthday,i.BirthidayDisplay,k.Name As Constellation,"
                + "ha.Name As HomeProv,hc.Name As HomeCity,v.Name As VocName,i.Click"
                + " From [NT_User] u Left Join [NT_UserInfo] i On u.UserID=i.UserID Left Join [NT_Photo] p On u.Portrait=p.PhotoID And p.IsLock=0"
                + " Left Join [NT_Dict_Area] pa On u.Province=pa.ID Left Join [NT_Dict_Area] ca On u.City=ca.ID"
                + " Left Join [NT_Dict_Area] ha On i.HomeProv=ha.ID Left Join [NT_Dict_Area] hc On i.HomeCity=hc.ID"
                + " Left Join [NT_Dict_Constellation] k On i.Constellation=k.ID Left Join [NT_Dict_Vocation] v On i.Vocation=v.ID Where u.UserID=@ID" },
            // 1 好友
            { 1, "Select b.UserID,b.UserName,c.FilePath From [NT_Friend] a Inner Join [NT_User] b On a.FriendID=b.UserID"
                + " Left Join [NT_Photo] c On b.Portrait=c.PhotoID And c.IsLock=0 Where a.UserID=@ID Order By a.ID Desc" },
            // 2 心情日记
            { 2, "Select [ID],[Content],[PostTime],[Comments] From [NT_MiniBlog] Where [UserID]=@ID And [IsLock]=0 Order By [ID] Desc" },
            // 3 分享，Num 为分享总数
            { 3, "Select [ID],[UserID],[Title],[Description],[URL],[ShareType],[CaseID],[Privacy],[PostTime],[Comments],"
                + "(Select Count([ID]) From [NT_Share] Where [UserID]=@ID And [IsLock]=0) As Num From [NT_Share] Where [UserID]=@ID And [IsLock]=0 Order By [ID] Desc" },
            // 4 加入的群 (不含黑名单)
            { 4, "Select a.GroupID,b.GroupName From [NT_GroupMember] a Inner Join [NT_UserGroup] b On a.GroupID=b.GroupID Where a.UserID=@ID And a.Grade<>3 Order By a.ID Desc" },
            // 5 评论过的电影
            { 5, "Select c.ID,c.MovieID,m.Title,m.PosterFile,c.Comment,c.Score,c.PostTime From [NT_MovieComment] c Inner Join [NT_Movie] m On c.MovieID=m.MovieID"
                + " Where c.UserID=@ID Order By c.ID Desc" },
            // 6 相册，LastUploadTime 为最后上传相片的时间
            { 6, "Select a.AlbumID,a.Title,a.Description,a.ImagesCount,a.Privacy,a.CreateTime,(Select Max(p.PostTime) From [NT_Photo] p Where p.AlbumID=a.AlbumID) As LastUploadTime"
                + " From [NT_Album] a Where a.UserID=@ID And a.GroupID=0 Order By a.AlbumID Desc" },
            // 7 相册是否存在 (相册 ID)
            { 7, "Select [AlbumID] From [NT_Album] Where [AlbumID]=@ID" },
            // 8 日志
            { 8, "Select [ID],[Title],[Content],[PicPath],[Privacy],[PostTime],[LastModTime],[Comments],[Reads] From [NT_Blog] Where [UserID]=@ID And [IsLock]=0 Order By [ID] Desc" },
            // 9 工作信息
            { 9, "Select [ID],[UserID],[Company],[Description],[JoinYear],[JoinMonth],[LeaveYear],[LeaveMonth],[IsStill] From [NT_UserCareer] Where [UserID]=@ID Order By [ID]" },
            // 10 教育信息 (Name 为院系)
            { 10, "Select a.ID,a.UserID,a.DegreeID,a.SchoolID,a.AcademyID,a.MatriculationYear,b.SchoolName,c.Name From [NT_UserEducation] a"
                + " Left Join [NT_Dict_School] b On a.SchoolID=b.ID Left Join [NT_Dict_Academy] c On a.AcademyID=c.ID Where a.UserID=@ID Order By a.DegreeID,a.ID" },
            // 11 联系方式与爱好
            { 11, "Select u.Email,i.MSN,i.GTalk,i.QQ,i.Skype,i.Mobile,i.Tel,i.Addr,i.WebSite,i.EmailPrivacy,i.MSNPrivacy,i.GTalkPrivacy,i.QQPrivacy,i.SkypePrivacy,"
                + "i.MobilePrivacy,i.TelPrivacy,i.AddrPrivacy,i.WebSitePrivacy,i.Favourite,i.FavMusics,i.FavMovies,i.FavCartoons,i.FavGames,i.FavSports,i.FavBooks,"
                + "i.FavAdages,i.AppreciateMen,i.Presentation From [NT_User] u Inner Join [NT_UserInfo] i On u.UserID=i.UserID Where u.UserID=@ID" },
            // 12 收到的留言 (Province 为留言人所在省)
            { 12, "Select a.ID,a.Sender,a.Receiver,a.Content,a.PostTime,b.UserName,d.Name As Province From [NT_LeaveWord] a Inner Join [NT_User] b On a.Sender=b.UserID"
                + " Left Join [NT_Dict_Area] d On b.Province=d.ID Where a.Receiver=@ID And a.IsLock=0 Order By a.ID Desc" },
            // 13 用户动态
            { 13, "Select [ID],[UserID],[ActionType],[Description],[LogTime],[CorrespondInfo],[CorreUserID] From [NT_UserLog] Where [UserID]=@ID And [IsDel]=0 And [IsLock]=0 Order By [ID] Desc" },
            // 14 下级地区 (省 ID → 市)
            { 14, "Select [ID],[Name] From [NT_Dict_Area] Where [ParentID]=@ID And [IsLock]=0 Order By [ID]" },
            // 15 学校的院系 (学校 ID)
            { 15, "Select [ID],[Name] From [NT_Dict_Academy] Where [SchoolID]=@ID And [IsLock]=0 Order By [ID]" },
            // 16 日志 (日志 ID)
            { 16, "Select [ID],[UserID],[Title],[Content],[PicPath] From [NT_Blog] Where [ID]=@ID" },
            // 17 分享的日志 (分享 ID)
            { 17, "Select b.ID,b.Title,b.Content,b.PicPath,s.Description,s.Comments From [NT_Share] s Inner Join [NT_Blog] b On s.CaseID=b.ID Where s.ID=@ID" },
            // 18 电影评论 (评论 ID)
            { 18, "Select c.ID,c.MovieID,m.Title,c.Comment,c.Score From [NT_MovieComment] c Inner Join [NT_Movie] m On c.MovieID=m.MovieID Where c.ID=@ID" },
            // 19 相片 (相片 ID)
            { 19, "Select [PhotoID],[AlbumID],[FilePath] From [NT_Photo] Where [PhotoID]=@ID And [IsLock]=0" },
            // 20 心情日记 (日记 ID)
            { 20, "Select [ID],[UserID],[Content],[PostTime] From [NT_MiniBlog] Where [ID]=@ID And [IsLock]=0" },
            // 21 分享的相册 (分享 ID)
            { 21, "Select a.AlbumID,a.Title,a.ImagesCount,s.Description,s.Comments From [NT_Share] s Inner Join [NT_Album] a On s.CaseID=a.AlbumID Where s.ID=@ID" },
            // 22 分享的相片 (分享 ID；PhotoDes 为相片说明，Title 为所属相册)
            { 22, "Select p.PhotoID,p.AlbumID,p.FilePath,p.Description As PhotoDes,a.Title,s.Description,s.Comments From [NT_Share] s Inner Join [NT_Photo] p On s.CaseID=p.PhotoID"
                + " Left Join [NT_Album] a On p.AlbumID=a.AlbumID Where s.ID=@ID" },
            // 23 被圈的相片数
            { 23, "Select Count([ID]) As number From [NT_PhotoLasso] Where [FriendID]=@ID And [IsLock]=0" },
            // 24 头像 (相片 ID)
            { 24, "Select [FilePath] From [NT_Photo] Where [PhotoID]=@ID" },
            // 25 心情日记的评论数 (日记 ID；放在 ID 列)
            { 25, "Select Count([ID]) As ID From [NT_MiniBlogComment] Where [MiniBlogID]=@ID And [islock]=0" },
            // 27 评论所在的日志 (日志评论 ID)
            { 27, "Select b.ID,b.Title From [NT_BLogComment] c Inner Join [NT_Blog] b On c.BlogID=b.ID Where c.ID=@ID" },
            // 28 相册 (相册 ID)
            { 28, "Select [AlbumID],[Title] From [NT_Album] Where [AlbumID]=@ID" }
        };

        /// <summary>
        /// UpdatePrivacy 可改的列
        /// </summary>
        private static readonly string[] PrivacyColumns = { "EmailPrivacy", "MSNPrivacy", "GTalkPrivacy", "QQPrivacy", "SkypePrivacy", "MobilePrivacy", "TelPrivacy", "AddrPrivacy", "WebSitePrivacy" };

        #region 资料

        /// <summary>
        /// flag 选择读取的内容，见 InfoSql；未知的 flag 返回 null
        /// </summary>
        public DataTable getUserInfo(int Id, int flag)
        {
            string cmdText;
            // Flags missing from InfoSql, such as 26 or any negative number, return null rather
            // than an empty table, so callers must check for null before reading rows.
            if (!InfoSql.TryGetValue(flag, out cmdText)) return null;
            // Every query in InfoSql refers only to @ID, so one parameter serves them all. What
            // the ID means (user, album, share, blog, photo and so on) depends on the flag chosen.
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@ID", Id));
        }

        /// <summary>
        /// 下拉列表 [ID, Name]：0 星座，1 省份，2 行业
        /// </summary>
        public DataTable getConstellation(int flag)
        {
            string cmdText;
            // Any flag other than 0, 1 or 2 returns null. Case 1 lists only top-level areas
            // (ParentID 0); the cities under one come from getUserInfo flag 14 with that province
            // ID.
            switch (flag)
            {
                case 0: cmdText = "Select [ID],[Name] From [NT_Dict_Constellation] Order By [ID]"; break;
                case 1: cmdText = "Select [ID],[Name] From [NT_Dict_Area] Where [ParentID]=0 And [IsLock]=0 Order By [ID]"; break;
                case 2: cmdText = "Select [ID],[Name] From [NT_Dict_Vocation] Where [IsLock]=0 Order By [ID]"; break;
                default: return null;
            }
            // None of the three dictionary queries takes parameters, so null is passed.
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, null);
        }

        /// <summary>
        /// 修改用户资料 (NT_UserInfo)：flag 0 基本资料，1 联系方式，3 爱好与自述。成功返回 1
        /// </summary>
        public int UpdateUserInfo(UserBasicInfo Info, int ID, int flag)
        {
            string cmdText;
            EnumUserAction action;
            string description;
            List<SqlParameter> parms = new List<SqlParameter>();
            // @UserID is added before the switch so the Update of every branch can use it.
            parms.Add(new SqlParameter("@UserID", ID));
            // Flag 2 has no branch, so it reaches default and returns 0 without opening a
            // connection, like any other unknown flag.
            switch (flag)
            {
                case 0:
                    cmdText = "Update [NT_UserInfo] Set [Sex]=@Sex,[Birthday]=@Birthday,[BirthidayDisplay]=@BirthidayDisplay,[Constellation]=@Constellation,"
                        + "[HomeProv]=@HomeProv,[HomeCity]=@HomeCity,[Vocation]=@Vocation Where [UserID]=@UserID";
                    parms.Add(new SqlParameter("@Sex", Info.Sex));
                    // A birthday equal to DateTime.MinValue is written as NULL. The parameter type
                    // is given explicitly because DBNull carries none.
                    parms.Add(new SqlParameter("@Birthday", SqlDbType.DateTime) { Value = Info.Birthday == DateTime.MinValue ? (object)DBNull.Value : Info.Birthday });
                    parms.Add(new SqlParameter("@BirthidayDisplay", Info.BirthidayDisplay));
                    parms.Add(new SqlParameter("@Constellation", Info.Constellation));
                    parms.Add(new SqlParameter("@HomeProv", Info.HomeProv));
                    parms.Add(new SqlParameter("@HomeCity", Info.HomeCity));
                    parms.Add(new SqlParameter("@Vocation", Info.Vocation));
                    action = EnumUserAction.ChangeBasic;
                    description = "更新了基本资料。";
                    break;
                case 1:
                    cmdText = "Update [NT_UserInfo] Set [MSN]=@MSN,[GTalk]=@GTalk,[QQ]=@QQ,[Skype]=@Skype,[Mobile]=@Mobile,[Tel]=@Tel,[Addr]=@Addr,[WebSite]=@WebSite Where [UserID]=@UserID";
                    // TextParam turns null into an empty string and fixes the NVarChar size, so a
                    // longer value is cut to that length; MSN keeps at most 100 characters.
                    parms.Add(TextParam("@MSN", 100, Info.MSN));
                    parms.Add(TextParam("@GTalk", 100, Info.GTalk));
                    parms.Add(TextParam("@QQ", 50, Info.QQ));
                    parms.Add(TextParam("@Skype", 100, Info.Skype));
                    parms.Add(TextParam("@Mobile", 50, Info.Mobile));
                    parms.Add(TextParam("@Tel", 50, Info.Tel));
                    parms.Add(TextParam("@Addr", 200, Info.Addr));
                    parms.Add(TextParam("@WebSite", 200, Info.WebSite));
                    action = EnumUserAction.ChangeContact;
                    description = "更新了联系信息。";
                    break;
                case 3:
                    cmdText = "Update [NT_UserInfo] Set [Favourite]=@Favourite,[FavMusics]=@FavMusics,[FavMovies]=@FavMovies,[FavCartoons]=@FavCartoons,[FavGames]=@FavGames,"
                        + "[FavSports]=@FavSports,[FavBooks]=@FavBooks,[FavAdages]=@FavAdages,[AppreciateMen]=@AppreciateMen,[Presentation]=@Presentation Where [UserID]=@UserID";
                    parms.Add(TextParam("@Favourite", 500, Info.Favourite));
                    parms.Add(TextParam("@FavMusics", 500, Info.FavMusics));
                    parms.Add(TextParam("@FavMovies", 500, Info.FavMovies));
                    parms.Add(TextParam("@FavCartoons", 500, Info.FavCartoons));
                    parms.Add(TextParam("@FavGames", 500, Info.FavGames));
                    parms.Add(TextParam("@FavSports", 500, Info.FavSports));
                    parms.Add(TextParam("@FavBooks", 500, Info.FavBooks));
                    parms.Add(TextParam("@FavAdages", 500, Info.FavAdages));
                    parms.Add(TextParam("@AppreciateMen", 500, Info.AppreciateMen));
                    parms.Add(TextParam("@Presentation", 1000, Info.Presetation));
                    action = EnumUserAction.ChangeFavor;
                    description = "更新了个人爱好。";
                    break;
                default:
                    return 0;
            }
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                // The insert, the update and the log entry share this transaction, so a failing
                // log write also undoes the profile change.
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // 没有资料行的用户先补一行
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, "Insert Into [NT_UserInfo]([UserID]) Select [UserID] From [NT_User] Where [UserID]=@UserID"
                        + " And Not Exists (Select [UserID] From [NT_UserInfo] Where [UserID]=@UserID)", new SqlParameter("@UserID", ID));
                    // Without the row added just before, an Update for a user who has no
                    // NT_UserInfo row would touch nothing. With it, a user present in NT_User
                    // always hits at least one row here. If the user is not in NT_User at all, the
                    // insert adds nothing, this returns 0 and no log entry is written.
                    int i = DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, parms.ToArray());
                    // Only a change that hit a row is logged. ID is passed in both user positions
                    // of UserLog.
                    if (i > 0) UserLog(trans, action, ID, description, ID);
                    trans.Commit();
                    return i > 0 ? 1 : 0;
                }
                catch (SqlException)
                {
                    // Only SqlException triggers the rollback. The exception is rethrown so
                    // callers still see the failure.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 修改一项联系方式的隐私 (StrName 为 NT_UserInfo 的 *Privacy 列名)，成功返回 1
        /// </summary>
        public int UpdatePrivacy(string StrName, int k, int UserID)
        {
            // Matching is case-insensitive, and the name placed into SQL is the array's own
            // spelling. For example "qqprivacy" becomes [QQPrivacy], so the caller's string never
            // reaches the command text.
            string column = Array.Find(PrivacyColumns, c => string.Equals(c, StrName, StringComparison.OrdinalIgnoreCase));
            // Any name outside PrivacyColumns, including null, returns 0 without touching the
            // database.
            if (column == null) return 0;
            string cmdText = "Update [NT_UserInfo] Set [" + column + "]=@Privacy Where [UserID]=@UserID";
            // k is stored as given; no range is checked here.
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter("@Privacy", k), new SqlParameter("@UserID", UserID)) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 删除一条个人信息：flag 0 教育，1 工作，2 留言。成功返回 1
        /// </summary>
        public int DelInfo(int ID, int flag)
        {
            string cmdText;
            // Any flag other than 0, 1 or 2 returns 0 without running a command.
            switch (flag)
            {
                case 0: cmdText = "Delete From [NT_UserEducation] Where [ID]=@ID"; break;
                case 1: cmdText = "Delete From [NT_UserCareer] Where [ID]=@ID"; break;
                case 2: cmdText = "Delete From [NT_LeaveWord] Where [ID]=@ID"; break;
                default: return 0;
            }
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter("@ID", ID)) > 0 ? 1 : 0;
        }

        #endregion

        #region 学校、教育、工作

        /// <summary>
        /// 地区 (市) 内某一学历的学校 [SchoolID, SchoolName]；硕士、博士选大学
        /// </summary>
        public DataTable getShool(int AreaId, int DegreeID)
        {
            string cmdText = "Select [ID] As SchoolID,[SchoolName] From [NT_Dict_School] Where [AreaID]=@AreaID And [DegreeID]=@DegreeID And [IsLock]=0 Order By [ID]";
            // DegreeID goes through SchoolDegree, so choosing a master's or doctoral degree lists
            // the same schools as the College level.
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@AreaID", AreaId), new SqlParameter("@DegreeID", SchoolDegree(DegreeID)));
        }

        /// <summary>
        /// 按名称搜索学校 [SchoolID, SchoolName]；AreaId 为 0 时不限地区
        /// </summary>
        public DataTable searchShool(string shoolName, int AreaId, int DegreeID)
        {
            string cmdText = "Select [ID] As SchoolID,[SchoolName] From [NT_Dict_School] Where [SchoolName] Like @Name And [DegreeID]=@DegreeID And [IsLock]=0";
            // With AreaId 0 the area filter is left out. @AreaID is still passed below but is not
            // referenced then.
            if (AreaId != 0) cmdText += " And [AreaID]=@AreaID";
            cmdText += " Order By [ID]";
            // The name is wrapped as %name% for a contains match, so "tech" matches any school
            // name containing it. The size 102 bounds the wrapped value.
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, TextParam("@Name", 102, "%" + shoolName + "%"),
                new SqlParameter("@DegreeID", SchoolDegree(DegreeID)), new SqlParameter("@AreaID", AreaId));
        }

        /// <summary>
        /// ID 为 0 时添加一条教育信息，否则修改该用户的这一条
        /// </summary>
        public int AddEducationInfo(UserEducationInfo Info, int ID)
        {
            SqlParameter[] parms = {
                new SqlParameter("@ID", ID), new SqlParameter("@UserID", Info.UserID), new SqlParameter("@DegreeID", Info.DegreeID),
                new SqlParameter("@SchoolID", Info.SchoolID), new SqlParameter("@AcademyID", Info.AcademyID),
                new SqlParameter("@MatriculationYear", Info.MatriculationYear), new SqlParameter("@PostTime", DateTime.Now),
                TextParam("@PostIP", 50, Info.PostIP) };
            string cmdText;
            // ID 0 means insert. PostTime and PostIP are written only on insert, and @ID goes
            // unused then.
            if (ID == 0)
                cmdText = "Insert Into [NT_UserEducation]([UserID],[DegreeID],[SchoolID],[AcademyID],[MatriculationYear],[IsLock],[PostTime],[PostIP]) Values(@UserID,@DegreeID,@SchoolID,@AcademyID,@MatriculationYear,0,@PostTime,@PostIP)";
            else
                cmdText = "Update [NT_UserEducation] Set [DegreeID]=@DegreeID,[SchoolID]=@SchoolID,[AcademyID]=@AcademyID,[MatriculationYear]=@MatriculationYear Where [ID]=@ID And [UserID]=@UserID";
            // The update also matches UserID, so an ID belonging to another user changes no rows.
            // The raw affected-row count is returned, not 1/0.
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, parms);
        }

        /// <summary>
        /// ID 为 0 时添加一条工作信息，否则修改该用户的这一条
        /// </summary>
        public int AddCareerInfo(UserCareerInfo Info, int ID)
        {
            // IsStill is sent as a bool, so any nonzero value, 1 or 2 alike, becomes true.
            SqlParameter[] parms = {
                new SqlParameter("@ID", ID), new SqlParameter("@UserID", Info.UserID), TextParam("@Company", 100, Info.Company),
                TextParam("@Description", 500, Info.Description), new SqlParameter("@JoinYear", Info.JoinYear), new SqlParameter("@JoinMonth", Info.JoinMonth),
                new SqlParameter("@LeaveYear", Info.LeaveYear), new SqlParameter("@LeaveMonth", Info.LeaveMonth), new SqlParameter("@IsStill", Info.IsStill != 0),
                new SqlParameter("@PostTime", DateTime.Now), TextParam("@PostIP", 50, Info.PostIP) };
            string cmdText;
            if (ID == 0)
                cmdText = "Insert Into [NT_UserCareer]([UserID],[Company],[Description],[JoinYear],[JoinMonth],[LeaveYear],[LeaveMonth],[IsStill],[PostTime],[PostIP]) Values(@UserID,@Company,@Description,@JoinYear,@JoinMonth,@LeaveYear,@LeaveMonth,@IsStill,@PostTime,@PostIP)";
            else
                cmdText = "Update [NT_UserCareer] Set [Company]=@Company,[Description]=@Description,[JoinYear]=@JoinYear,[JoinMonth]=@JoinMonth,[LeaveYear]=@LeaveYear,[LeaveMonth]=@LeaveMonth,[IsStill]=@IsStill Where [ID]=@ID And [UserID]=@UserID";
            // Same insert/update rule as AddEducationInfo; the raw count is returned.
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, parms);
        }

        #endregion

        #region 留言、隐私、访客

        /// <summary>
        /// 在 userId 的留言板留言，成功返回 1
        /// </summary>
        public int LeaveWords(int myid, int userId, string content, string IP)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                // The message and its notification commit or roll back together.
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // IsLock starts at 0, which is what flag 12 of getUserInfo requires to list
                    // the message. Content keeps at most 200 characters through TextParam.
                    string cmdText = "Insert Into [NT_LeaveWord]([Sender],[Receiver],[Content],[PostTime],[PostIP],[IsLock]) Values(@Sender,@Receiver,@Content,@PostTime,@PostIP,0)";
                    int i = DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter("@Sender", myid), new SqlParameter("@Receiver", userId),
                        TextParam("@Content", 200, content), new SqlParameter("@PostTime", DateTime.Now), TextParam("@PostIP", 50, IP));
                    // Writing on one's own wall sends no notification.
                    if (myid != userId) Notify(trans, EnumNotifyType.PostInWall, myid, userId, null);
                    trans.Commit();
                    // The result reflects only the insert.
                    return i > 0 ? 1 : 0;
                }
                catch (SqlException)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 按隐私设置 (EnumPrivacy 的值) 判断客人能否查看
        /// </summary>
        public bool CheckPar(int privacy, int guest, int host)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                // The int is cast to EnumPrivacy without a range check, so an undefined value
                // passes through as that number. The connection is opened here and disposed once
                // CheckPrivacy returns.
                return CheckPrivacy(cn, (EnumPrivacy)privacy, guest, host);
            }
        }

        /// <summary>
        /// 记下 VisitorID 访问了 MasterID 的空间 (每对访客一行，更新最后访问时间)
        /// </summary>
        public int InserVisit(int MasterID, int VisitorID)
        {
            // One DateTime.Now value serves both commands.
            SqlParameter[] parms = { new SqlParameter("@MasterID", MasterID), new SqlParameter("@VisitorID", VisitorID), new SqlParameter("@Now", DateTime.Now) };
            // The update runs first, so an existing host/visitor pair only gets its time
            // refreshed. A first visit updates 0 rows, so the insert below adds the pair. Later
            // visits update 1 row and skip the insert.
            int i = DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_visit] Set [LastVisitTime]=@Now Where [MasterID]=@MasterID And [VisitorID]=@VisitorID", parms);
            if (i == 0)
                i = DbHelper.ExecuteNonQuery(CommandType.Text, "Insert Into [NT_visit]([MasterID],[VisitorID],[LastVisitTime]) Values(@MasterID,@VisitorID,@Now)", parms);
            return i > 0 ? 1 : 0;
        }

        /// <summary>
        /// 两人是否在同一网络
        /// </summary>
        public bool CheckSameNet(int myId, int Friend)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                // The type is named in full because the int parameter Friend hides the class of
                // that name inside this method. The connection is handed over unopened and is
                // disposed after the call.
                return DALSQLServer.Friend.IsInSameNetwork(cn, myId, Friend);
            }
        }

        #endregion

        #region 行业

        /// <summary>
        /// flag 1 修改 ID 的名称，否则添加。成功返回 1，名称已存在返回 2
        /// </summary>
        public int UpdateAddVocation(int ID, string VocationName, int flag)
        {
            SqlParameter[] parms = { new SqlParameter("@ID", ID), TextParam("@Name", 50, VocationName) };
            // The duplicate check skips the row with this ID, so renaming a vocation to its
            // current name is not a clash. Example: with "Teacher" stored as ID 5, renaming ID 5
            // to "Teacher" goes on. Renaming another ID to "Teacher" returns 2.
            if (Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, "Select Count([ID]) From [NT_Dict_Vocation] Where [Name]=@Name And [ID]<>@ID", parms)) > 0)
                return 2;
            // Any flag other than 1 inserts.
            string cmdText = flag == 1
                ? "Update [NT_Dict_Vocation] Set [Name]=@Name Where [ID]=@ID"
                : "Insert Into [NT_Dict_Vocation]([Name],[IsLock]) Values(@Name,0)";
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, parms) > 0 ? 1 : 0;
        }

        /// <summary>
        /// flag 1 锁定/解锁 (value 1/0)，flag 0 删除。成功返回 1，删除时仍有用户在用返回 2
        /// </summary>
        public int LockDelVocation(int ID, int value, int flag)
        {
            SqlParameter[] parms = { new SqlParameter("@ID", ID), new SqlParameter("@IsLock", value) };
            // Flag 1 writes value into IsLock as given. Every other flag, not only 0, takes the
            // delete path below.
            if (flag == 1)
                return DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_Dict_Vocation] Set [IsLock]=@IsLock Where [ID]=@ID", parms) > 0 ? 1 : 0;
            // Deletion is refused with 2 while any NT_UserInfo row still points to this vocation.
            // @IsLock is bound but not used by this count or by the delete.
            if (Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, "Select Count([UserID]) From [NT_UserInfo] Where [Vocation]=@ID", parms)) > 0)
                return 2;
            return DbHelper.ExecuteNonQuery(CommandType.Text, "Delete From [NT_Dict_Vocation] Where [ID]=@ID", parms) > 0 ? 1 : 0;
        }

        #endregion

        #region 动态

        /// <summary>
        /// 用户在 time 当天这一类 (type 为 EnumUserAction 值) 的动态，如当天上传的相片 (CorrespondInfo 为相片 ID)
        /// </summary>
        public DataTable getPhoto(int type, int userID, DateTime time)
        {
            // The window is half-open. A time at any hour of a day gives the range from that day's
            // midnight up to, but excluding, the next midnight. Unlike flag 13 of getUserInfo,
            // IsLock is not filtered here.
            string cmdText = "Select [ID],[CorrespondInfo],[LogTime] From [NT_UserLog] Where [UserID]=@UserID And [ActionType]=@ActionType And [IsDel]=0"
                + " And [LogTime]>=@Begin And [LogTime]<@End Order By [ID] Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, new SqlParameter("@UserID", userID), new SqlParameter("@ActionType", type),
                new SqlParameter("@Begin", time.Date), new SqlParameter("@End", time.Date.AddDays(1)));
        }

        /// <summary>
        /// 删除自己的动态：type 为 0 (或 time 为空) 时删除 ID 这一条，否则删除 time 那天这一类的全部。成功返回 1
        /// </summary>
        public int DelUserInfo(int ID, string time, int type, int userid)
        {
            DateTime day;
            int i;
            // TryParse fails on null or unreadable text, so those cases fall back to the single
            // entry ID. Both branches only set IsDel and both match UserID, so entries of other
            // users are untouched.
            if (type == 0 || !DateTime.TryParse(time, out day))
            {
                i = DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_UserLog] Set [IsDel]=1 Where [ID]=@ID And [UserID]=@UserID",
                    new SqlParameter("@ID", ID), new SqlParameter("@UserID", userid));
            }
            else
            {
                // Here ID is ignored: every entry of this type on the parsed day is marked.
                i = DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_UserLog] Set [IsDel]=1 Where [UserID]=@UserID And [ActionType]=@ActionType And [LogTime]>=@Begin And [LogTime]<@End",
                    new SqlParameter("@UserID", userid), new SqlParameter("@ActionType", type), new SqlParameter("@Begin", day.Date), new SqlParameter("@End", day.Date.AddDays(1)));
            }
            return i > 0 ? 1 : 0;
        }

        #endregion

        #region 空间模板

        /// <summary>
        /// 会员可选的模板 (未锁定)，分页
        /// </summary>
        public DataTable GetSpaceTemplateList(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
        {
            // Members see only templates in state 0.
            return TemplatePage("[IsLock]=0", PageIndex, PageSize, out RecordCount, out PageCount, SqlCondition);
        }

        /// <summary>
        /// 后台的模板列表 (不含已删除的)，分页
        /// </summary>
        public DataTable GetSpaceTemplateList1(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
        {
            // The admin list shows states 0 and 1 and hides state 2, using the states set by
            // UpdateSpaceTemplateLockStatc.
            return TemplatePage("[IsLock]<>2", PageIndex, PageSize, out RecordCount, out PageCount, SqlCondition);
        }

        public IDataReader GetSpaceTemplate(int TID)
        {
            // Returns the open reader from getSpaceTemplateInfo; closing it is left to the caller.
            return getSpaceTemplateInfo(TID);
        }

        /// <summary>
        /// 模板状态：0 正常，1 锁定，2 删除
        /// </summary>
        public void UpdateSpaceTemplateLockStatc(int ID, int num)
        {
            // num is written as given with no range check. A value of 2 hides the template from
            // both list methods.
            DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_SpaceTemplate] Set [IsLock]=@IsLock Where [ID]=@ID", new SqlParameter("@IsLock", num), new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// 记下空间的点击数
        /// </summary>
        public int InsertClick(int UserID, int times)
        {
            // Click is overwritten with times, not incremented, so the caller supplies the new
            // total. Returns the affected-row count.
            return DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_UserInfo] Set [Click]=@Click Where [UserID]=@UserID", new SqlParameter("@Click", times), new SqlParameter("@UserID", UserID));
        }

        public IDataReader getSpaceTemplateInfo(int ID)
        {
            string cmdText = "Select [ID],[TName],[TPath],[TPicture],[CreatTime],[IsLock],[IPoint],[GPoint],[isBG],[UserID],[UserNumber] From [NT_SpaceTemplate] Where [ID]=@ID";
            // Nothing here closes the reader; the caller owns it.
            return DbHelper.ExecuteReader(CommandType.Text, cmdText, new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// ID 为 0 时添加模板，否则修改全部字段
        /// </summary>
        public void USpaceTemplate(int ID, string TName, string TPath, string TPicture, DateTime CreatTime, int IsLock, int IPoint, int GPoint, int isBG, int UserID, int UserNumber)
        {
            SqlParameter[] parms = {
                new SqlParameter("@ID", ID), TextParam("@TName", 50, TName), TextParam("@TPath", 255, TPath), TextParam("@TPicture", 255, TPicture),
                new SqlParameter("@CreatTime", CreatTime), new SqlParameter("@IsLock", IsLock), new SqlParameter("@IPoint", IPoint), new SqlParameter("@GPoint", GPoint),
                new SqlParameter("@isBG", isBG), new SqlParameter("@UserID", UserID), new SqlParameter("@UserNumber", UserNumber) };
            string cmdText;
            // ID 0 inserts; otherwise every column, CreatTime included, is overwritten. The row
            // count is discarded, so an unknown ID gives no signal.
            if (ID == 0)
                cmdText = "Insert Into [NT_SpaceTemplate]([TName],[TPath],[TPicture],[CreatTime],[IsLock],[IPoint],[GPoint],[isBG],[UserID],[UserNumber]) Values(@TName,@TPath,@TPicture,@CreatTime,@IsLock,@IPoint,@GPoint,@isBG,@UserID,@UserNumber)";
            else
                cmdText = "Update [NT_SpaceTemplate] Set [TName]=@TName,[TPath]=@TPath,[TPicture]=@TPicture,[CreatTime]=@CreatTime,[IsLock]=@IsLock,[IPoint]=@IPoint,[GPoint]=@GPoint,"
                    + "[isBG]=@isBG,[UserID]=@UserID,[UserNumber]=@UserNumber Where [ID]=@ID";
            DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, parms);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 模板分页。条件按参数名 (@列名) 对应 NT_SpaceTemplate 的列，Blur 非 0 时用 Like
        /// </summary>
        private static DataTable TemplatePage(string where, int PageIndex, int PageSize, out int RecordCount, out int PageCount, SqlConditionInfo[] SqlCondition)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            // A null array yields no extra conditions.
            if (SqlCondition != null)
            {
                foreach (SqlConditionInfo info in SqlCondition)
                {
                    // Null entries and names that are not @ followed by letters only are dropped
                    // silently, because the rest of the name is pasted into the SQL as a column
                    // name.
                    if (info == null || info.ParamName == null || !Regex.IsMatch(info.ParamName, "^@[A-Za-z]+$")) continue;
                    string column = info.ParamName.Substring(1);
                    object value = info.ParamValue;
                    // Example: ParamName "@TName", Blur 3 and value "blue" append " And [TName]
                    // Like @TName" bound to "%blue%". Blur 0 uses =. Any other nonzero Blur uses
                    // Like with the value unchanged.
                    switch (info.Blur)
                    {
                        case 1: value = "%" + value; break;
                        case 2: value = value + "%"; break;
                        case 3: value = "%" + value + "%"; break;
                    }
                    where += " And [" + column + "]" + (info.Blur == 0 ? "=" : " Like ") + info.ParamName;
                    // A null value is sent as DBNull.
                    parms.Add(new SqlParameter(info.ParamName, value ?? DBNull.Value));
                }
            }
            // A page size below 1 becomes 20. PageIndex is passed through unchecked.
            if (PageSize < 1) PageSize = 20;
            // The filter travels in the table argument after "Where". The caller's starting
            // condition keeps that clause from being empty, so each added condition can begin with
            // "And".
            return Pagination.ProcPage("[ID],[TName],[TPath],[TPicture],[CreatTime],[IsLock],[IPoint],[GPoint],[isBG],[UserID],[UserNumber]",
                "[NT_SpaceTemplate] Where " + where, null, "Order By [ID] Desc", PageIndex, PageSize, out RecordCount, out PageCount, parms.ToArray());
        }

        /// <summary>
        /// 学校字典的学历：硕士、博士读大学
        /// </summary>
        private static int SchoolDegree(int DegreeID)
        {
            // Any DegreeID above College is lowered to College; values at or below it pass
            // unchanged.
            return DegreeID > (int)EnumStudyGrade.College ? (int)EnumStudyGrade.College : DegreeID;
        }

        private static SqlParameter TextParam(string name, int size, string value)
        {
            SqlParameter p = new SqlParameter(name, SqlDbType.NVarChar, size);
            // Null becomes an empty string, so these columns get '' rather than NULL. Strings
            // longer than size are cut to it.
            p.Value = value ?? string.Empty;
            return p;
        }

        #endregion
    }
}

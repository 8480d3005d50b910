#region
/**********************************************************
* 功能描述：用户首页数据访问层接口的实现（SQLServer数据访问）
***********************************************************/
#endregion
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;

using VelmeRia.Common;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// Builds the data for a user's home page from SQL Server: the friend activity feed, greetings
    /// ("pokes"), counts of pending requests and unread notices, friend birthdays, visit records
    /// and friend suggestions. Each public method puts the caller's ids into a SQL string, runs it
    /// through DbHelper, and either returns the reader or maps the rows into model objects.
    /// GetUserLog is the main path. It reads feed rows, fetches details for each row through the
    /// private GetIdName or GetBuyAction on one shared open connection, and folds adjacent repeated
    /// actions into one entry. The public GetIdName overload opens its own connection and joins the
    /// same lookup's fields with "|". Methods that return an IDataReader leave reading and
    /// disposing it to the caller.
    /// </summary>
    public class UserIndex : DbBase, IUserIndex
    {
        //返回用户的行为
        public List<UserLogInfo> GetUserLog(int userId, int dateNum)
        {
            // The connection opened here is passed to every per-row detail lookup, so a feed of 50
            // rows makes at most 50 extra queries on it.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                List<UserLogInfo> ls = new List<UserLogInfo>();
                string strSql = "select top 50 a.ID,a.UserID,b.UserName,a.ActionType,a.LogTime,a.Description,a.Remark,a.CorrespondInfo,";
                // Takes the 50 newest log rows, by descending ID, that belong to users in userId's
                // own NT_Friend list. Locked and deleted rows are left out, and so are rows for
                // userId itself. Column 9 comes from a left join on CorreUserID, so it is null
                // when no related user matches.
                strSql += "a.CorreUserID,c.UserName from NT_UserLog" + " a inner join NT_User b on a.UserID=b.UserID left join NT_User c on a.CorreUserID=c.UserID where a.UserID!=" + userId + " and a.IsLock=0 and a.IsDel=0 and a.UserId In (select FriendID from NT_Friend" + " where UserID=" + userId + ") order by a.ID desc";
                // The feed reader is not opened on cn. This leaves cn free for the nested
                // GetIdName and GetBuyAction readers, which run while this reader is still open.
                using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, strSql))
                {
                    while (dr.Read())
                    {
                        UserLogInfo logInfo = new UserLogInfo();
                        logInfo.ID = dr.GetInt32(0);
                        logInfo.User = new UserCurtInfo(dr.GetInt32(1), dr.GetString(2));
                        logInfo.ActionType = (EnumUserAction)dr.GetInt32(3);
                        logInfo.LogTime = dr.GetDateTime(4);
                        if (!dr.IsDBNull(5)) logInfo.Description = dr.GetString(5);
                        if (!dr.IsDBNull(6)) logInfo.Remark = dr.GetString(6);
                        // CorreUser is set only when both the related id and that user's name are
                        // present. A dangling CorreUserID therefore leaves it unset.
                        if ((!dr.IsDBNull(8)) && (!dr.IsDBNull(9))) logInfo.CorreUser = new UserCurtInfo(dr.GetInt32(8), dr.GetString(9));
                        #region 先获取相关信息，在检查是否需要重复的记录
                        // Column 7 holds the id of the item the action refers to. Only when it is
                        // present is a detail lookup made and CorrespondInfo filled.
                        if (!dr.IsDBNull(7))
                        {
                            int corId = dr.GetInt32(7);
                            string[] infos = null;

                            // Maps the action type to a GetIdName flag, which picks the query and
                            // so the shape of infos. For example, CommentBlog uses flag 6 and
                            // yields the blog id, blog title and comment content. Action types
                            // with no case leave infos null, yet the id is still recorded below.
                            switch (logInfo.ActionType)
                            {
                                #region 小组类
                                case EnumUserAction.PostGroup:
                                    infos = GetIdName(cn, corId, 1);
                                    break;
                                case EnumUserAction.EnterGroup:
                                    infos = GetIdName(cn, corId, 1);
                                    break;
                                case EnumUserAction.QuitGroup:
                                    infos = GetIdName(cn, corId, 1);
                                    break;
                                #endregion
                                #region 好友类
                                case EnumUserAction.MakeFriend:
                                    infos = GetIdName(cn, corId, 2);
                                    break;
                                case EnumUserAction.DeleteFriend:
                                    infos = GetIdName(cn, corId, 2);
                                    break;
                                #endregion
                                #region 相册类
                                case EnumUserAction.UploadPhoto:
                                    infos = GetIdName(cn, corId, 14);
                                    break;
                                case EnumUserAction.ChangePortrait:
                                    infos = GetIdName(cn, corId, 14);
                                    break;
                                case EnumUserAction.CreateAlbum:
                                    infos = GetIdName(cn, corId, 14);
                                    break;
                                #endregion
                                #region 博客类
                                case EnumUserAction.PostBlog:
                                    infos = GetIdName(cn, corId, 5);
                                    break;
                                case EnumUserAction.CommentBlog:
                                    infos = GetIdName(cn, corId, 6);
                                    break;
                                #endregion
                                #region 小组讨论
                                case EnumUserAction.PostDiscuss:
                                    infos = GetIdName(cn, corId, 7);
                                    break;
                                case EnumUserAction.ReuturnDiscuss:
                                    infos = GetIdName(cn, corId, 7);
                                    break;
                                #endregion
                                #region 截图点评
                                case EnumUserAction.PostShareComment:
                                    infos = GetIdName(cn, corId, 8);
                                    break;
                                case EnumUserAction.ReturnShareComment:
                                    infos = GetIdName(cn, corId, 7);
                                    break;
                                #endregion
                                #region 电影评论
                                case EnumUserAction.PostMovieComment:
                                    infos = GetIdName(cn, corId, 10);
                                    break;
                                #endregion
                                #region 分享
                                case EnumUserAction.ShareBlog:
                                    infos = GetIdName(cn, corId, 5);
                                    break;
                                case EnumUserAction.ShareAlbum:
                                    infos = GetIdName(cn, corId, 3);
                                    break;
                                case EnumUserAction.SharePhoto:
                                    infos = GetIdName(cn, corId, 4);
                                    break;
                                #endregion
                                case EnumUserAction.DownloadFile:
                                    infos = GetIdName(cn, corId, 12);
                                    break;
                                #region 分享新链接
                                case EnumUserAction.LinkCentre:
                                    infos = GetIdName(cn, corId, 13);
                                    break;
                                #endregion
                                #region 访问量
                                case EnumUserAction.UserVisit:
                                    infos = GetIdName(cn, corId, 15);
                                    break;
                                #endregion
                                #region 送花砸蛋
                                case EnumUserAction.SendFlower:
                                    infos = GetIdName(cn, corId, 16);
                                    break;
                                case EnumUserAction.SendEgg:
                                    infos = GetIdName(cn, corId, 16);
                                    break;
                                #endregion
                                #region 购物行为
                                case EnumUserAction.Selling:
                                    // Purchase actions are rendered as a ready-made HTML fragment,
                                    // not as raw fields, and the viewer's userId is passed so the
                                    // text can be worded for that viewer.
                                    infos = GetBuyAction(cn, corId, userId);
                                    break;
                                #endregion
                                default:
                                    break;
                            }
                            // CorrespondInfo starts as a one-element array. The merge step below
                            // depends on this, because it appends element 0 of a later duplicate
                            // to the earlier entry's array.
                            logInfo.CorrespondInfo = new UserLogCorrespondInfo[] { new UserLogCorrespondInfo(corId, infos) };

                        }
                        #endregion
                        #region 检查是否有重复的记录，如果有，那么相关信息追加到上个记录中
                        // Only the entry added most recently is compared, so only consecutive
                        // duplicates merge. Take the rows A UploadPhoto, A UploadPhoto, B
                        // MakeFriend: they give two entries. A's entry has RepeatNum raised by 1
                        // and two CorrespondInfo items, then comes B's entry.
                        int ucount = ls.Count;
                        if (ucount > 0)
                        {
                            ucount--;
                            UserLogInfo lstUserLog = ls[ucount];
                            // Merging needs the same action type and the same user, and it applies
                            // only to MakeFriend, PostGroup, UploadPhoto, EnterGroup and
                            // QuitGroup. Any other type repeated in a row still produces separate
                            // entries.
                            if ((lstUserLog.ActionType == logInfo.ActionType) && (lstUserLog.User.UserID == logInfo.User.UserID) && (logInfo.ActionType == EnumUserAction.MakeFriend || logInfo.ActionType == EnumUserAction.PostGroup || logInfo.ActionType == EnumUserAction.UploadPhoto || logInfo.ActionType == EnumUserAction.EnterGroup || logInfo.ActionType == EnumUserAction.QuitGroup))
                            {
                                if (logInfo.CorrespondInfo.Length > 0)
                                {
                                    UserLogCorrespondInfo[] urlCors = lstUserLog.CorrespondInfo;
                                    int icors = urlCors.Length;
                                    Array.Resize(ref urlCors, icors + 1);
                                    urlCors[icors] = logInfo.CorrespondInfo[0];
                                    lstUserLog.CorrespondInfo = urlCors;
                                }
                                lstUserLog.RepeatNum += 1;
                                // A merged row is never added as its own entry. The earlier entry
                                // is changed in place, since it is the same object held by the
                                // list.
                                continue;
                            }
                        }
                        ls.Add(logInfo);
                        #endregion
                    }
                    dr.Close();
                    return ls;
                }
            }
        }

        /// <summary>
        /// Builds the feed text for a purchase action read through SellFriend.GetAction on the
        /// shared connection. It returns a single empty string when the action has no ActionType.
        /// Otherwise it returns one string: the ParseActionStr text with the action date in "MM-dd"
        /// form appended, wrapped in a div whose class is "feed " followed by the ActionType. For
        /// ActionType "X" on 5 March the result is &lt;div class="feed X"&gt;…03-05&lt;/div&gt;.
        /// </summary>
        private string[] GetBuyAction(SqlConnection cn, int CorId, int userid)
        {
            SellFriend sfdata = new SellFriend();
            SellActionInfo buyInfo = sfdata.GetAction(cn, CorId);
            string actionStr="";
            if (string.IsNullOrEmpty(buyInfo.ActionType))
                return new string[] { "" };
            else
            {
                actionStr = sfdata.ParseActionStr(buyInfo, userid,false) + buyInfo.ActionTime.ToString("MM-dd");
                actionStr = "<div class=\"feed " + buyInfo.ActionType + "\">" + actionStr + "</div>";
                return new string[] { actionStr };
            }
        }

        #region 获取相关信息

        /// <summary>
        /// Runs one detail query picked by Flag for the item infoId on the given open connection.
        /// It returns the first row's columns as strings, or null when no row matches.
        /// Convert.ToString turns DBNull into an empty string. Left-joined columns, such as the
        /// album cover path for flag 3, therefore come back as "" when there is no match.
        /// </summary>
        private string[] GetIdName(SqlConnection cn, int infoId, int Flag)
        {
            string strSql = string.Empty;
            // Each flag is a fixed query, and the number of columns it selects must match the
            // array size chosen for that flag below. A flag that is added or changed needs both
            // places updated.
            switch (Flag)
            {
                case 1:
                    strSql = "select GroupName from NT_UserGroup where GroupID=" + infoId;
                    break;
                case 2:
                    strSql = "select UserName from NT_User where UserID=" + infoId;
                    break;
                case 3:
                    // The cover photo is matched inside the join condition (IsCover=1), so an
                    // album with no cover still returns one row, with an empty path.
                    strSql = "select a.Title,a.ImagesCount,b.FilePath from NT_Album a left join NT_Photo b on a.AlbumID=b.AlbumID and b.IsCover=1 where a.AlbumID=" + infoId;
                    break;
                case 4:
                    // Here infoId is an NT_Share id, not a photo id. The photo is reached through
                    // the share's caseid.
                    strSql = "select a.FilePath,a.AlbumID,a.PhotoID,a.phototype from NT_Photo a inner join NT_share b on b.caseid=a.Photoid where b.id=" + infoId;
                    break;
                case 5:
                    strSql = "select Title,Content from NT_Blog where ID=" + infoId;
                    break;
                case 6:
                    strSql = "select a.BlogID,b.Title,a.Content from NT_BlogComment a inner join NT_Blog b on a.BlogID=b.ID where a.ID=" + infoId;
                    break;
                case 7:
                    strSql = "select Topic from NT_GroupDiscuss where ID=" + infoId;
                    break;
                case 8:
                    strSql = "select a.Content,b.title from NT_ShareComment a,NT_Share b where a.ID=" + infoId + " and a.ShareID=b.ID";
                    break;
                case 9:
                    strSql = "select Title from NT_blog where ID=" + infoId;
                    break;
                case 10:
                    strSql = "select a.Title,b.Comment,a.PosterFile,b.MovieID from NT_Movie a inner join NT_MovieComment b on a.MovieID=b.MovieID where b.ID=" + infoId;
                    break;
                case 11:
                    strSql = "select Content from NT_MiniBlog where ID=" + infoId;
                    break;
                case 12:
                    strSql = "select  ID,Content,Comments from NT_MiniBlog where ID=" + infoId + " and islock=0 order by id desc";
                    break;
                case 13:
                    strSql = "select top 1 URL,Description from NT_Share where ID=" + infoId + " order by id desc";
                    break;
                case 14:
                    strSql = "select a.FilePath,a.AlbumID,a.PhotoID,a.phototype,b.Title,b.ImagesCount from NT_Photo a left join NT_Album b on a.AlbumID=b.AlbumID where a.PhotoID=" + infoId;
                    break;
                case 15:
                    strSql = "select a.UserName,b.FilePath from NT_User a left join NT_Photo b on a.Portrait=b.PhotoID and b.IsLock=0 where a.UserID=" + infoId;
                    break;
                case 16:
                    strSql = "select Title from NT_Vote where ID=" + infoId;
                    break;
            }
            string[] names = null;

            using (IDataReader dr = DbHelper.ExecuteReader(cn, CommandType.Text, strSql))
            {
                if (dr.Read())
                {

                    // The array width follows the query's column count: 6 for flag 14, 4 for flags
                    // 4 and 10, 3 for flags 3, 6 and 12, 2 for flags 5, 8, 13 and 15, and 1 for
                    // all others. Only the first row is read, even for queries that could return
                    // more.
                    if (Flag == 14)
                    {
                        names = new string[6];
                        names[0] = Convert.ToString(dr.GetValue(0));
                        names[1] = Convert.ToString(dr.GetValue(1));
                        names[2] = Convert.ToString(dr.GetValue(2));
                        names[3] = Convert.ToString(dr.GetValue(3));
                        names[4] = Convert.ToString(dr.GetValue(4));
                        names[5] = Convert.ToString(dr.GetValue(5));
                    }
                    else if (Flag == 4 || Flag == 10)
                    {
                        names = new string[4];
                        names[0] = Convert.ToString(dr.GetValue(0));
                        names[1] = Convert.ToString(dr.GetValue(1));
                        names[2] = Convert.ToString(dr.GetValue(2));
                        names[3] = Convert.ToString(dr.GetValue(3));
                    }
                    else if (Flag == 3 || Flag == 6 || Flag == 12)
                    {
                        names = new string[3];
                        names[0] = Convert.ToString(dr.GetValue(0));
                        names[1] = Convert.ToString(dr.GetValue(1));
                        names[2] = Convert.ToString(dr.GetValue(2));
                    }
                    else if (Flag == 5 || Flag == 8 || Flag == 13 || Flag == 15)
                    {
                        names = new string[2];
                        names[0] = Convert.ToString(dr.GetValue(0));
                        names[1] = Convert.ToString(dr.GetValue(1));
                    }
                    else
                    {
                        names = new string[1];
                        names[0] = Convert.ToString(dr.GetValue(0));
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Public form of the lookup. It opens its own connection and returns the fields joined by
        /// "|", or an empty string when nothing matches. For flag 5 and a row ("Title", "Body") it
        /// returns "Title|Body".
        /// </summary>
        public string GetIdName(int infoId,int Flag)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();

                string[] names=GetIdName(cn,infoId,Flag);
                string strReturn = string.Empty;
                if (names != null && names.Length > 0)
                {
                    foreach (string name in names)
                    {
                        // A separator is added only after strReturn is non-empty, so leading empty
                        // fields vanish without one. For example, ("", "B") gives "B", not "|B".
                        if (strReturn != string.Empty) strReturn += "|";
                        strReturn += name;
                    }
                }
                return strReturn;
            }
        }
        
        #endregion

        //获取用户的打招呼信息
        public IDataReader PokeStr(int UserID)
        {
            // Lists each distinct user who has an unread greeting addressed to UserID (FriendID),
            // with that user's name.
            string strSql = "select DISTINCT a.UserID,b.UserName from NT_Greet a inner join NT_User b on a.UserID=b.UserID where a.IsRead=0 and a.FriendID=" + UserID;
            return DbHelper.ExecuteReader(CommandType.Text, strSql);
        }
        //更新用户的打招呼信息
        public void UpdatePoke(int fID, int uID, int Flag)
        {
            string strSql = string.Empty;
            // With Flag 0 the greeting row from fID to uID is turned around to run from uID to fID
            // and marked unread again. For fID=5 and uID=9, row (5→9) becomes (9→5). Any other
            // Flag deletes that row.
            if (Flag == 0)
                strSql = "update NT_Greet set isRead=0,UserID=" + uID + ", FriendID=" + fID + " where UserID=" + fID + " and FriendID=" + uID + "";
            else
                strSql = "delete from NT_Greet where UserID=" + fID + " and FriendID=" + uID + "";
            DbHelper.ExecuteNonQuery(CommandType.Text, strSql);

        }
        //打招呼的回复
        public void updateRePoke(int fID, int uID)
        {
            // Replies to a greeting. It deletes the greeting from uID to fID and inserts a new
            // unread one from fID to uID, stamped with the current time and the client IP.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                // Both statements run in one transaction, so a failed insert rolls back the delete
                // and the original greeting stays.
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    string deleSql = "delete from NT_Greet where FriendID=" + fID + " and UserID=" + uID + "";
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, deleSql);
                    string strSql = "insert into NT_Greet (UserID,FriendID,PostTime,PostIP,IsRead) values(" + fID + "," + uID + ",'" + DateTime.Now + "',@PostIP,0)";
                    // The client IP is passed as a parameter, and a null IP is stored as an empty
                    // string.
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, strSql, new DbParameter[] { new SqlParameter("@PostIP", Public.GetClientIP() ?? string.Empty) });
                    trans.Commit();
                }
                catch (SqlException ex)
                {
                    trans.Rollback();
                    throw (ex);
                }
                finally
                {
                    if (cn.State == ConnectionState.Open) cn.Close();
                }
            }
        }
        //返回需要用户处理的各种请求数。
        public int FriendRequest(int UserID, int Type)
        {
            string strSql = string.Empty;
            // Type 1 counts unanswered friend requests received by UserID. Type 3 counts group
            // invitations to UserID that have no response yet.
            if (Type == 1) strSql = "select count(id) from NT_Request where Receiver=" + UserID + " and ReplyResult=0 and RequestType=1";
            else if (Type == 3) strSql = "select count(id) from NT_GroupInvite where InviteFlag=1 and JoinUserID=" + UserID + " and Response=0";
            // COUNT always returns one row, so the scalar is converted straight to an int.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql));
        }
        //返回需要用户处理没有阅读新通知的消息数
        public int NoticeInfo(int UserID)
        {
            // Counts notices for UserID that are unread and neither locked nor deleted.
            string strSql = "select count(id) from NT_Notice where Receiver=" + UserID + " and IsLock=0 and IsDel=0 and IsRead=0";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql));
        }
        //返回首页用户好友的即将生日的情况
        public IDataReader FriendBirthday(int UserID)
        {
            // One row per user who lists UserID as a friend. gBirthday is null unless that user's
            // birthday, moved into the current year, falls between the start of today and seven days ahead. The
            // month and day come from the first six characters of the birthday's default varchar
            // form, so this depends on the server's date format.
            string strSql = "select NT_Friend.UserID,(select NT_User.UserName from NT_User where NT_Friend.UserID=NT_User.UserID) as UserName,(select NT_UserInfo.Birthday from NT_UserInfo where NT_UserInfo.UserID=NT_Friend.UserID and (convert(Datetime,SUBSTRING(convert(varchar,Birthday),1,6)+ convert(varchar,year(getdate()))) BETWEEN dateadd(dd,datediff(dd,0,getdate()),0) AND (getdate()+7))) as gBirthday from NT_Friend " + " where NT_Friend.FriendID=" + UserID + "";
            return DbHelper.ExecuteReader(CommandType.Text, strSql);

        }

        public string GetMoviePic(int MovieID)
        {
            string strSql = "select PosterFile from NT_Movie where MovieID=" + MovieID;
            // When there is no such movie, or the poster is null, Convert.ToString returns an
            // empty string.
            return Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, strSql));
        }

        /// <summary>
        /// Returns null unless userId has more than boundNum visit rows as a visitor. With boundNum
        /// 3 and three rows, for instance, it returns null. Otherwise element 0 lists up to topNum
        /// users who visited userId and element 1 lists up to topNum users userId visited, each
        /// newest first.
        /// </summary>
        public List<VisitInfo>[] Visit(int userId, int boundNum, int topNum)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                string strSql = "select count(id) from NT_visit where VisitorID=" + userId;
                int count = (int)DbHelper.ExecuteScalar(cn, CommandType.Text, strSql);
                if (count <= boundNum) return null;
                List<VisitInfo>[] vits = new List<VisitInfo>[2] { new List<VisitInfo>(), new List<VisitInfo>() };
                // This shared prefix stops after "inner join NT_User b", so each query supplies
                // its own join condition. The first joins on the visitor and the second on the
                // visited user.
                string strSelect = "select DISTINCT top " + topNum + " a.MasterID,a.VisitorID,b.UserName,a.LastVisitTime,c.FilePath from NT_visit a inner join NT_User b ";
                strSql = strSelect + "on a.VisitorID=b.UserID left join NT_Photo c on b.Portrait=c.PhotoID and c.IsLock=0 where MasterID=" + userId + " order by LastVisitTime desc";

                using (IDataReader dr = DbHelper.ExecuteReader(cn, CommandType.Text, strSql))
                {
                    while (dr.Read())
                    {
                        VisitInfo vinfo = new VisitInfo();
                        // In this list the other user is the visitor, column 1. The second list
                        // reads column 0, the visited user, instead.
                        vinfo.UserID = dr.GetInt32(1);
                        vinfo.UserName = dr.GetString(2);
                        vinfo.VisitTime = dr.GetDateTime(3);
                        // Users with no unlocked portrait photo get an empty Portrait instead of
                        // null.
                        if (!dr.IsDBNull(4)) vinfo.Portrait = dr.GetString(4);
                        else vinfo.Portrait = string.Empty;
                        vits[0].Add(vinfo);
                    }
                    dr.Close();
                }

                strSql = strSelect + "on a.MasterID=b.UserID left join NT_Photo c on b.Portrait=c.PhotoID and c.IsLock=0 where VisitorID=" + userId + " order by LastVisitTime desc";
                using (IDataReader dr = DbHelper.ExecuteReader(cn, CommandType.Text, strSql))
                {
                    while (dr.Read())
                    {
                        VisitInfo vinfo = new VisitInfo();
                        vinfo.UserID = dr.GetInt32(0);
                        vinfo.UserName = dr.GetString(2);
                        vinfo.VisitTime = dr.GetDateTime(3);
                        if (!dr.IsDBNull(4)) vinfo.Portrait = dr.GetString(4);
                        else vinfo.Portrait = string.Empty;
                        vits[1].Add(vinfo);
                    }
                    dr.Close();
                }
                return vits;
            }
        }

        /// <summary>
        /// Returns three suggestion lists of up to 6 users each, picked in random order through
        /// newid(). Element 0 holds users in the same city, element 1 users with their province
        /// name, and element 2 recommended users. Because of the inner join on NT_Photo, only users
        /// with an unlocked portrait appear. Users whose State is 0 are left out, and so is userId
        /// itself.
        /// </summary>
        public List<VelmeRia.Model.UserInfo>[] FindFriend(int userId)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                List<VelmeRia.Model.UserInfo>[] userInfos = new List<VelmeRia.Model.UserInfo>[3];
                string strSql = "select City from NT_User where UserID=" + userId;
                object obj = DbHelper.ExecuteScalar(cn, CommandType.Text, strSql);
                // When the user has no City, element 0 is null rather than an empty list, and the
                // same-city query is skipped.
                if (obj == null || obj == DBNull.Value) userInfos[0] = null;
                else
                {
                    userInfos[0] = new List<VelmeRia.Model.UserInfo>();
                    // The City value is put directly into the query as the scalar's string form,
                    // and the condition excludes users already in userId's friend list.
                    strSql = "select top 6 a.UserID,a.UserName,a.City,b.FilePath from NT_User a inner join NT_Photo b on a.Portrait=b.PhotoID and b.IsLock=0 where a.City=" + obj + " and a.State!=0 and a.UserID not in (select FriendID from NT_Friend where UserID=" + userId + ") and a.UserID!=" + userId + " order by newid()";

                    using (IDataReader dr = DbHelper.ExecuteReader(cn, CommandType.Text, strSql))
                    {
                        while (dr.Read())
                        {
                            VelmeRia.Model.UserInfo uInfo = new VelmeRia.Model.UserInfo();
                            uInfo.UserID = dr.GetInt32(0);
                            uInfo.Username = dr.GetString(1);
                            if (!dr.IsDBNull(2)) uInfo.City = dr.GetInt32(2);
                            if (!dr.IsDBNull(3)) uInfo.PortraitDir = dr.GetString(3);
                            userInfos[0].Add(uInfo);
                        }
                        dr.Close();
                    }
                }
                userInfos[1] = new List<VelmeRia.Model.UserInfo>();
                // The inner join on NT_Dict_Area drops users whose Province has no matching area
                // row. This list is not limited to one region.
                strSql = "select top 6 a.UserID,a.UserName,b.Name,c.FilePath from NT_User a inner join NT_Dict_Area b on a.Province=b.ID inner join NT_Photo c on a.Portrait=c.PhotoID and c.IsLock=0 where a.State!=0 and a.UserID not in (select FriendID from NT_Friend where UserID=" + userId + ") and a.UserID!=" + userId + "  order by newid()";
                using (IDataReader dr = DbHelper.ExecuteReader(cn, CommandType.Text, strSql))
                {
                    while (dr.Read())
                    {
                        VelmeRia.Model.UserInfo uInfo = new VelmeRia.Model.UserInfo();
                        uInfo.UserID = dr.GetInt32(0);
                        uInfo.Username = dr.GetString(1);
                        if (!dr.IsDBNull(2)) uInfo.ProvinceName = dr.GetString(2);
                        if (!dr.IsDBNull(3)) uInfo.PortraitDir = dr.GetString(3);
                        userInfos[1].Add(uInfo);
                    }
                    dr.Close();
                }
                userInfos[2] = new List<VelmeRia.Model.UserInfo>();
                // Unlike the other two lists, this one does not exclude existing friends. Only
                // userId itself is left out.
                strSql = "select top 6 a.UserID,a.UserName,b.FilePath from NT_User a inner join NT_Photo b on a.Portrait=b.PhotoID and b.IsLock=0 where a.Recommended=1 and a.State!=0 and a.UserID!=" + userId + " order by newid()";
                using (IDataReader dr = DbHelper.ExecuteReader(cn, CommandType.Text, strSql))
                {
                    while (dr.Read())
                    {
                        VelmeRia.Model.UserInfo uInfo = new VelmeRia.Model.UserInfo();
                        uInfo.UserID = dr.GetInt32(0);
                        uInfo.Username = dr.GetString(1);
                        if (!dr.IsDBNull(2)) uInfo.PortraitDir = dr.GetString(2);
                        userInfos[2].Add(uInfo);
                    }
                    dr.Close();
                }
                return userInfos;
            }
        }
    }
}

/*
 * Keeps friendships, friend requests, greetings, leave-words and email invitations in SQL Server
 * tables, working through DbHelper with plain SQL text. A friend request either records a pending
 * NT_Request row or, when the other user has already asked, accepts that earlier request at once.
 * Accepting, whether through Request or Response, runs MakeFriends inside the caller's
 * transaction, so the reply update, both friendship rows, the logs and the notice commit or roll
 * back together. GetRequestID is shared by Request and GetRelation to find pending requests
 * (ReplyResult 0). InviteFriends handles each address on its own and reports a result code per
 * email instead of stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using VelmeRia.Common;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 好友。好友关系在 NT_Friend 中双向各存一行 (UserID 的好友是 FriendID)；
    /// 好友请求是 NT_Request 中 RequestType=MakeFriends 的行 (ReplyResult 0 为未处理)；
    /// 网络 = NT_User.Province
    /// </summary>
    public class Friend : DbBase, IFriend
    {
        #region 静态判断 (DbBase.CheckPrivacy 用)

        /// <summary>
        /// guest 是否为 host 的好友
        /// </summary>
        public static bool IsFriends(SqlConnection cn, int host, int guest)
        {
            // Only the host→guest row is checked, so the argument order matters even though
            // MakeFriends normally writes both directions.
            string cmdText = "Select Count([ID]) From [NT_Friend] Where [UserID]=@UserID And [FriendID]=@FriendID";
            return Convert.ToInt32(DbHelper.ExecuteScalar(cn, CommandType.Text, cmdText, new SqlParameter("@UserID", host), new SqlParameter("@FriendID", guest))) > 0;
        }

        /// <summary>
        /// 两个用户是否在同一网络 (同一省份)
        /// </summary>
        public static bool IsInSameNetwork(SqlConnection cn, int host, int guest)
        {
            // Self-join on NT_User. Province 0 is excluded, so two users who both have Province 0
            // are not in the same network. If either user id is missing, the count is 0 and the
            // result is false.
            string cmdText = "Select Count(*) From [NT_User] a, [NT_User] b Where a.UserID=@Host And b.UserID=@Guest And a.Province=b.Province And a.Province<>0";
            return Convert.ToInt32(DbHelper.ExecuteScalar(cn, CommandType.Text, cmdText, new SqlParameter("@Host", host), new SqlParameter("@Guest", guest))) > 0;
        }

        #endregion

        #region 好友关系

        /// <summary>
        /// Creates a new connection for this call, hands it to the static overload and disposes it
        /// afterwards.
        /// </summary>
        public bool IsFriends(int userid, int friendid)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                return IsFriends(cn, userid, friendid);
            }
        }

        /// <summary>
        /// 好友请求
        /// </summary>
        /// <returns>1=请求需要确认 2=直接加为好友(对方已向我请求) 0=未知错误 -1请求已经存在 -10=已是好友</returns>
        public int Request(int proposer, int friend)
        {
            // Asking to befriend oneself returns 0 without touching the database.
            if (proposer == friend) return 0;
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                // The checks run in order on the open connection before the transaction starts.
                // Being friends already (-10) wins over an existing own request (-1), and both are
                // checked before any reverse request.
                cn.Open();
                if (IsFriends(cn, proposer, friend)) return -10;
                if (GetRequestID(cn, proposer, friend) > 0) return -1;
                // A pending request in the opposite direction turns this call into an acceptance.
                // Example: user 5 asked user 7 earlier (request 12). Request(7, 5) finds reverse =
                // 12, marks request 12 Agree, calls MakeFriends(5, 7) with 5 as demander, and
                // returns 2.
                int reverse = GetRequestID(cn, friend, proposer);
                // The reply update and the friendship inserts share this transaction, so a failure
                // in either leaves neither applied.
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    int result = 1;
                    if (reverse > 0)
                    {
                        // 对方已向我发过请求：视为同意那个请求
                        SetReply(trans, reverse, EnumReply.Agree, null);
                        MakeFriends(trans, friend, proposer);
                        result = 2;
                    }
                    else
                    {
                        SendRequest(trans, EnumRequestType.MakeFriends, proposer, friend);
                    }
                    trans.Commit();
                    return result;
                }
                catch (SqlException)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 请求回复
        /// </summary>
        /// <returns>1=成功 0=未知错误 -1=该请求已经被处理请不要重复处理 -10=不是自己需要回复的信息</returns>
        public int Response(int userid, int requestid, EnumReply reply, string detail)
        {
            // The request is read on DbHelper's own connection, before and outside the transaction
            // that later updates it. An id that is not a MakeFriends request yields 0.
            int receiver = 0, demander = 0, replyResult = 0;
            string cmdText = "Select [Receiver],[Demander],[ReplyResult] From [NT_Request] Where [id]=@ID And [RequestType]=@RequestType";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, new SqlParameter("@ID", requestid), new SqlParameter("@RequestType", (int)EnumRequestType.MakeFriends)))
            {
                if (!dr.Read()) return 0;
                receiver = dr.GetInt32(0);
                demander = dr.GetInt32(1);
                replyResult = dr.GetInt32(2);
            }
            // Only the receiver may answer. This check comes first, so someone else's request
            // returns -10 even if it was already handled.
            if (receiver != userid) return -10;
            // Any ReplyResult other than NoneReply counts as already handled.
            if (replyResult != (int)EnumReply.NoneReply) return -1;
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    SetReply(trans, requestid, reply, detail);
                    // Only Agree creates the friendship. Other replies just record the result,
                    // plus the detail when it is non-empty.
                    if (reply == EnumReply.Agree) MakeFriends(trans, demander, receiver);
                    trans.Commit();
                    return 1;
                }
                catch (SqlException)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 好友解除
        /// </summary>
        /// <returns>1=成功 0=未知错误 -1=非好友 用户不存在</returns>
        public int Diffidation(int userid, int friendid)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // One statement removes both directional rows. i is normally 2, or 1 if only
                    // one direction existed.
                    string cmdText = "Delete From [NT_Friend] Where ([UserID]=@UserID And [FriendID]=@FriendID) Or ([UserID]=@FriendID And [FriendID]=@UserID)";
                    int i = DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter("@UserID", userid), new SqlParameter("@FriendID", friendid));
                    // When nothing was deleted, the empty transaction is rolled back and no log
                    // entry is written.
                    if (i == 0)
                    {
                        trans.Rollback();
                        return -1;
                    }
                    // Only userid's side gets a log entry for the removal.
                    UserLog(trans, EnumUserAction.DeleteFriend, userid, "解除了好友关系", friendid);
                    trans.Commit();
                    return 1;
                }
                catch (SqlException)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 打招呼 (NT_Greet，对方在首页看到未读的招呼)
        /// </summary>
        public int Greet(int userid, int friendid)
        {
            // Greeting oneself returns 0. No friendship check is made here. The row starts unread
            // (IsRead 0), and 1 means a row was inserted.
            if (userid == friendid) return 0;
            string cmdText = "Insert Into [NT_Greet]([UserID],[FriendID],[PostTime],[PostIP],[IsRead]) Values(@UserID,@FriendID,@PostTime,@PostIP,0)";
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter("@UserID", userid), new SqlParameter("@FriendID", friendid),
                new SqlParameter("@PostTime", DateTime.Now), new SqlParameter("@PostIP", Public.GetClientIP() ?? string.Empty)) > 0 ? 1 : 0;
        }

        /// <summary>
        /// 给好友留言
        /// </summary>
        /// <returns>1=成功 0=未知错误 -1=非好友</returns>
        public int SendLeaveword(int userid, int friendid, string word)
        {
            // The arguments are swapped on purpose, so this asks whether userid appears in
            // friendid's list. The return value otherwise comes straight from Space.LeaveWords.
            if (!IsFriends(friendid, userid)) return -1;
            return new Space().LeaveWords(userid, friendid, word ?? string.Empty, Public.GetClientIP() ?? string.Empty);
        }

        /// <summary>
        /// 删除发给 userid 的留言
        /// </summary>
        /// <returns>1=成功 -1=不是发给该用户的留言</returns>
        public int DeleteLeaveword(int userid, int wordid)
        {
            // The Receiver filter makes a word addressed to someone else delete nothing, which
            // returns -1 just like a missing id.
            string cmdText = "Delete From [NT_LeaveWord] Where [ID]=@ID And [Receiver]=@UserID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter("@ID", wordid), new SqlParameter("@UserID", userid)) > 0 ? 1 : -1;
        }

        /// <summary>
        /// Opens its own connection for the static network check and disposes it afterwards.
        /// </summary>
        public bool IsInSameNetwork(int userid, int friendid)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                return IsInSameNetwork(cn, userid, friendid);
            }
        }

        /// <summary>
        /// 好友列表 [UserID, UserName]，friendname 非空时按姓名模糊查找
        /// </summary>
        public Dictionary<int, string> GetFriends(int userid, string friendname)
        {
            // The join follows a.FriendID from userid's own rows, so the list holds the people
            // userid has added.
            string cmdText = "Select b.UserID,b.UserName From [NT_Friend] a Inner Join [NT_User] b On a.FriendID=b.UserID Where a.UserID=@UserID";
            if (!string.IsNullOrEmpty(friendname)) cmdText += " And b.UserName Like @UserName";
            cmdText += " Order By b.UserName";
            // @UserName is always passed but only referenced when a name filter was appended. A
            // null friendname would build "%%", which is never used.
            return ReadFriends(cmdText, new SqlParameter("@UserID", userid), new SqlParameter("@UserName", "%" + friendname + "%"));
        }

        /// <summary>
        /// 尚未加入该群的好友 [UserID, UserName]
        /// </summary>
        public Dictionary<int, string> GetFriendsForGroup(int userid, int GroupID, string friendname)
        {
            // The Not In subquery drops friends who are already members of GroupID.
            string cmdText = "Select b.UserID,b.UserName From [NT_Friend] a Inner Join [NT_User] b On a.FriendID=b.UserID Where a.UserID=@UserID"
                + " And b.UserID Not In (Select [UserID] From [NT_GroupMember] Where [GroupID]=@GroupID)";
            if (!string.IsNullOrEmpty(friendname)) cmdText += " And b.UserName Like @UserName";
            cmdText += " Order By b.UserName";
            return ReadFriends(cmdText, new SqlParameter("@UserID", userid), new SqlParameter("@GroupID", GroupID), new SqlParameter("@UserName", "%" + friendname + "%"));
        }

        /// <summary>
        /// 两人关系：0=无关系 2=好友 3=我已请求,等待对方验证 4=对方请求加我,等我处理
        /// </summary>
        public int GetRelation(int myid, int otherid)
        {
            // Friendship takes precedence over pending requests. If both users have pending
            // requests to each other, the outgoing one wins and 3 is returned.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                if (IsFriends(cn, myid, otherid)) return 2;
                if (GetRequestID(cn, myid, otherid) > 0) return 3;
                if (GetRequestID(cn, otherid, myid) > 0) return 4;
                return 0;
            }
        }

        #endregion

        #region 邀请

        /// <summary>
        /// 邮件邀请 (NT_Invite，邀请码 Code 用于 InviteReg.aspx?r=)
        /// </summary>
        /// <returns>[Email, 结果]：0=已发送邀请 1=该Email已注册 2=已邀请过 3=添加邀请失败 4=邀请已记下但邮件发送失败</returns>
        public Dictionary<string, int> InviteFriends(int userId, string userName, string[] emails, string postscript, bool isRepeat)
        {
            // Keys are trimmed emails. Blanks and repeats are skipped, so the first occurrence's
            // result stands. The default comparer is case-sensitive, so addresses that differ only
            // in case are handled separately.
            Dictionary<string, int> result = new Dictionary<string, int>();
            foreach (string item in emails)
            {
                string email = item == null ? string.Empty : item.Trim();
                if (email == string.Empty || result.ContainsKey(email)) continue;
                try
                {
                    // An address that already belongs to a user gets code 1, and no invitation is
                    // stored or sent.
                    if (Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, "Select Count([UserID]) From [NT_User] Where [Email]=@Email", EmailParam(email))) > 0)
                    {
                        result[email] = 1;
                        continue;
                    }
                    // Only an unanswered (Reply 0) invitation from this same inviter is reused.
                    // Invitations from other users do not block a new one.
                    object code = DbHelper.ExecuteScalar(CommandType.Text, "Select [Code] From [NT_Invite] Where [UserID]=@UserID And [Email]=@Email And [Reply]=0",
                        new SqlParameter("@UserID", userId), EmailParam(email));
                    SqlParameter ps = new SqlParameter("@Postscript", SqlDbType.NVarChar, 255);
                    ps.Value = postscript ?? string.Empty;
                    // With an existing code and isRepeat false, the address gets 2 and nothing is
                    // sent. With isRepeat true, the postscript and time are refreshed and the mail
                    // is resent with the same code.
                    if (code != null && code != DBNull.Value)
                    {
                        if (!isRepeat)
                        {
                            result[email] = 2;
                            continue;
                        }
                        DbHelper.ExecuteNonQuery(CommandType.Text, "Update [NT_Invite] Set [Postscript]=@Postscript,[PostTime]=@PostTime Where [Code]=@Code",
                            ps, new SqlParameter("@PostTime", DateTime.Now), new SqlParameter("@Code", code));
                    }
                    else
                    {
                        // A new code is a GUID formatted "N": 32 hex digits with no hyphens.
                        code = Guid.NewGuid().ToString("N");
                        DbHelper.ExecuteNonQuery(CommandType.Text, "Insert Into [NT_Invite]([UserID],[Email],[Postscript],[Code],[PostTime],[Reply],[FriendID]) Values(@UserID,@Email,@Postscript,@Code,@PostTime,0,0)",
                            new SqlParameter("@UserID", userId), EmailParam(email), ps, new SqlParameter("@Code", code), new SqlParameter("@PostTime", DateTime.Now));
                    }
                    // The stored invitation is kept even when mailing fails. The mail result only
                    // chooses between 0 and 4.
                    result[email] = SendInviteMail(email, userName, postscript, code.ToString()) ? 0 : 4;
                }
                catch (SqlException)
                {
                    result[email] = 3;
                }
            }
            return result;
        }

        /// <summary>
        /// 邀请统计：已接受与未接受的人数
        /// </summary>
        public void InviteStat(int userId, out int confirmed, out int pending)
        {
            // The same text runs twice, for Reply 1 and Reply 0. Rows with any other Reply value
            // are counted in neither total.
            string cmdText = "Select Count([ID]) From [NT_Invite] Where [UserID]=@UserID And [Reply]=@Reply";
            confirmed = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, cmdText, new SqlParameter("@UserID", userId), new SqlParameter("@Reply", 1)));
            // The (object) cast is needed because a bare literal 0 converts to SqlDbType and would
            // pick the type-setting constructor instead of supplying the value 0.
            pending = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, cmdText, new SqlParameter("@UserID", userId), new SqlParameter("@Reply", (object)0)));
        }

        #endregion

        #region 列表

        /// <summary>
        /// 按主人的好友名单隐私设置 (NT_UserSetting.PrivFriends) 判断客人能否看名单
        /// </summary>
        public bool CheckListAuthority(int guestId, int masterId)
        {
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                // Without a settings row, or with a NULL PrivFriends, the list defaults to
                // show_all.
                EnumPrivacy privacy = EnumPrivacy.show_all;
                object obj = DbHelper.ExecuteScalar(cn, CommandType.Text, "Select [PrivFriends] From [NT_UserSetting] Where [UserID]=@UserID", new SqlParameter("@UserID", masterId));
                if (obj != null && obj != DBNull.Value) privacy = (EnumPrivacy)Convert.ToInt32(obj);
                // The decision itself is left to CheckPrivacy, which reuses this open connection.
                return CheckPrivacy(cn, privacy, guestId, masterId);
            }
        }

        /// <summary>
        /// 按 Email 查找已注册的用户。eamil 是页面拼好的带引号的列表，如 'a@x.com','b@y.com'
        /// </summary>
        public DataTable FindFriend(string eamil)
        {
            List<SqlParameter> parms = new List<SqlParameter>();
            StringBuilder names = new StringBuilder();
            foreach (string email in SplitQuoted(eamil))
            {
                string name = "@E" + parms.Count;
                if (names.Length > 0) names.Append(",");
                names.Append(name);
                parms.Add(new SqlParameter(name, email));
            }
            // The left joins keep users with no unlocked portrait or no area row, returning NULL
            // for those columns. Users with State 0 are excluded.
            string cmdText = "Select a.UserID,a.UserName,a.Email,b.FilePath,c.Name From [NT_User] a Left Join [NT_Photo] b On a.Portrait=b.PhotoID And b.IsLock=0"
                + " Left Join [NT_Dict_Area] c On a.Province=c.ID Where a.State<>0 And ";
            // An input with no quoted values becomes "1=0", which returns an empty table instead
            // of producing an empty In ().
            cmdText += names.Length > 0 ? "a.Email In (" + names + ")" : "1=0";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, parms.ToArray());
        }

        /// <summary>
        /// 好友列表分页；netWork 非 0 时只列该网络 (省份)，searchName 按姓名模糊查找。
        /// stat 为各网络的好友人数
        /// </summary>
        public IList<FriendInfo> GetList(int pageIndex, int pageSize, out int recordCount, out int pageCount, int userId, int netWork, string searchName, out Dictionary<NetworkInfo, int> stat)
        {
            string from = "[NT_Friend] f Inner Join [NT_User] u On f.FriendID=u.UserID Left Join [NT_Photo] p On u.Portrait=p.PhotoID And p.IsLock=0"
                + " Left Join [NT_Dict_Area] d On u.Province=d.ID Where f.UserID=@UserID";
            // netWork 0 means no province filter.
            if (netWork != 0) from += " And u.Province=@Network";
            if (!string.IsNullOrEmpty(searchName)) from += " And u.UserName Like @UserName";
            // A pageSize below 1 falls back to 20. pageIndex is passed on unchanged.
            if (pageSize < 1) pageSize = 20;
            // Two correlated subqueries take the newest unlocked mini-blog row by highest ID: one
            // for its content and one for its time.
            DataTable dt = Pagination.ProcPage("u.UserID,u.UserName,u.Province,d.Name As ProvinceName,p.FilePath,f.AddTime,"
                + "(Select Top 1 m.Content From [NT_MiniBlog] m Where m.UserID=u.UserID And m.IsLock=0 Order By m.ID Desc) As MiniBlog,"
                + "(Select Top 1 m.PostTime From [NT_MiniBlog] m Where m.UserID=u.UserID And m.IsLock=0 Order By m.ID Desc) As MiniBlogTime",
                from, null, "Order By f.ID Desc", pageIndex, pageSize, out recordCount, out pageCount, ListParams(userId, netWork, searchName));
            IList<FriendInfo> list = new List<FriendInfo>();
            foreach (DataRow dr in dt.Rows)
            {
                FriendInfo info = new FriendInfo();
                info.UserID = Convert.ToInt32(dr["UserID"]);
                info.UserName = dr["UserName"].ToString();
                info.Network = Convert.ToInt32(dr["Province"]);
                info.NetworkName = dr["ProvinceName"].ToString();
                // ToString on a DBNull turns a missing portrait, area name or mini-blog into an
                // empty string.
                info.PortraitDir = dr["FilePath"].ToString();
                info.AddTime = Convert.ToDateTime(dr["AddTime"]);
                info.MiniBlog = dr["MiniBlog"].ToString();
                // MiniBlogTime keeps its default value when the friend has no unlocked mini-blog.
                if (dr["MiniBlogTime"] != DBNull.Value) info.MiniBlogTime = Convert.ToDateTime(dr["MiniBlogTime"]);
                list.Add(info);
            }

            stat = new Dictionary<NetworkInfo, int>();
            // The inner join to NT_Dict_Area leaves out friends whose province has no area row,
            // such as Province 0. The counts ignore the netWork and searchName filters.
            string cmdText = "Select u.Province,d.Name,Count(*) As Cnt From [NT_Friend] f Inner Join [NT_User] u On f.FriendID=u.UserID Inner Join [NT_Dict_Area] d On u.Province=d.ID"
                + " Where f.UserID=@UserID Group By u.Province,d.Name Order By Count(*) Desc";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, new SqlParameter("@UserID", userId)))
            {
                while (dr.Read())
                {
                    NetworkInfo net = new NetworkInfo();
                    net.ID = dr.GetInt32(0);
                    net.Name = dr.GetString(1);
                    stat.Add(net, Convert.ToInt32(dr[2]));
                }
            }
            return list;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// from 向 to 发出的、未处理的好友请求 ID，没有为 0
        /// </summary>
        private static int GetRequestID(SqlConnection cn, int from, int to)
        {
            // When several pending requests exist, Top 1 ordered by id descending picks the
            // newest.
            string cmdText = "Select Top 1 [id] From [NT_Request] Where [Demander]=@Demander And [Receiver]=@Receiver And [RequestType]=@RequestType And [ReplyResult]=0 Order By [id] Desc";
            object obj = DbHelper.ExecuteScalar(cn, CommandType.Text, cmdText, new SqlParameter("@Demander", from), new SqlParameter("@Receiver", to), new SqlParameter("@RequestType", (int)EnumRequestType.MakeFriends));
            // 0 stands for "no pending request", which the callers test with > 0.
            return obj == null || obj == DBNull.Value ? 0 : Convert.ToInt32(obj);
        }

        private static void SetReply(SqlTransaction trans, int requestid, EnumReply reply, string detail)
        {
            string cmdText = "Update [NT_Request] Set [ReplyResult]=@ReplyResult";
            // Content is only overwritten for a non-empty detail. The @Content parameter is always
            // added but unused otherwise.
            if (!string.IsNullOrEmpty(detail)) cmdText += ",[Content]=@Content";
            cmdText += " Where [id]=@ID";
            SqlParameter content = new SqlParameter("@Content", SqlDbType.NVarChar, 255);
            content.Value = detail ?? string.Empty;
            DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter("@ReplyResult", (int)reply), content, new SqlParameter("@ID", requestid));
        }

        /// <summary>
        /// 建立好友关系 (双向两行)，写双方动态，通知请求人
        /// </summary>
        private void MakeFriends(SqlTransaction trans, int demander, int receiver)
        {
            // Insert…Select from NT_User adds a row only when @UserID exists as a user. Not Exists
            // stops a second row for the same pair, so repeating the call adds nothing.
            string cmdText = "Insert Into [NT_Friend]([UserID],[FriendID],[State],[AddTime]) Select @UserID,@FriendID,0,@AddTime From [NT_User] Where [UserID]=@UserID"
                + " And Not Exists (Select [ID] From [NT_Friend] Where [UserID]=@UserID And [FriendID]=@FriendID)";
            // Both direction rows get the same AddTime.
            DateTime now = DateTime.Now;
            DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter("@UserID", demander), new SqlParameter("@FriendID", receiver), new SqlParameter("@AddTime", now));
            DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter("@UserID", receiver), new SqlParameter("@FriendID", demander), new SqlParameter("@AddTime", now));
            // The logs and the notice run in the caller's transaction, so they roll back together
            // with the friendship rows.
            UserLog(trans, EnumUserAction.MakeFriend, receiver, "和好友成为好友", demander);
            UserLog(trans, EnumUserAction.MakeFriend, demander, "和好友成为好友", receiver);
            Notify(trans, EnumNotifyType.FriendConfirm, receiver, demander, "同意与您成为好友");
        }

        private static Dictionary<int, string> ReadFriends(string cmdText, params SqlParameter[] parms)
        {
            Dictionary<int, string> list = new Dictionary<int, string>();
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, parms))
            {
                while (dr.Read())
                {
                    // The indexer assignment means a repeated UserID overwrites the earlier name
                    // instead of throwing.
                    list[dr.GetInt32(0)] = dr.GetString(1);
                }
            }
            return list;
        }

        private static SqlParameter[] ListParams(int userId, int netWork, string searchName)
        {
            return new SqlParameter[] { new SqlParameter("@UserID", userId), new SqlParameter("@Network", netWork), new SqlParameter("@UserName", "%" + searchName + "%") };
        }

        private static SqlParameter EmailParam(string email)
        {
            // Fixed as NVarChar(100), so every email lookup and insert uses the same parameter
            // type and size.
            SqlParameter p = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
            p.Value = email;
            return p;
        }

        /// <summary>
        /// 拆开 'a','b' 形式的列表 ('' 为单引号)
        /// </summary>
        private static List<string> SplitQuoted(string list)
        {
            // A null list yields an empty result, which FindFriend turns into the "1=0" query.
            List<string> values = new List<string>();
            if (list == null) return values;
            int i = 0;
            while (i < list.Length)
            {
                // Characters outside quotes, such as commas and spaces, are skipped.
                if (list[i] != '\'') { i++; continue; }
                StringBuilder sb = new StringBuilder();
                i++;
                while (i < list.Length)
                {
                    if (list[i] == '\'')
                    {
                        if (i + 1 < list.Length && list[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                        i++;
                        break;
                    }
                    sb.Append(list[i]);
                    i++;
                }
                // An empty value ('') is dropped. A value missing its closing quote is still added
                // when the text ends.
                if (sb.Length > 0) values.Add(sb.ToString());
            }
            return values;
        }

        /// <summary>
        /// 按 email.config 的 invite 模板寄出邀请信
        /// </summary>
        private static bool SendInviteMail(string email, string userName, string postscript, string code)
        {
            // The invite link is RootUrl + "/InviteReg.aspx?r=" + code, which is the code stored
            // in NT_Invite.
            string body = User.FillMail(EmailConfig.invite, userName, UiConfig.RootUrl + "/InviteReg.aspx?r=" + code);
            // The postscript is HTML-encoded before being appended as its own paragraph.
            if (!string.IsNullOrEmpty(postscript)) body += "<p>" + Input.HtmlEncode(postscript) + "</p>";
            // The bool from User.SendMail becomes result 0 or 4 in InviteFriends.
            return User.SendMail(email, userName + " 邀请你加入" + UiConfig.SiteName, body);
        }

        #endregion
    }
}

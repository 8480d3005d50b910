/*
 * Stores and reads site letters in NT_Letter, where a letter with TopicID 0 heads a conversation
 * and each reply carries the head's ID as its TopicID. Add creates a conversation head and records
 * it in the sender's NT_Outbox inside one transaction. Reply looks up the head, sends the new
 * letter to the other party, and flags the head as replied. Read, getNewReCNT and getNewReContent
 * select a whole conversation with "ID = X or TopicID = X". Add and Reply build their insert
 * parameters through the shared getParameters helper, which fills in defaults for missing values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Config;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 站内信 (NT_Letter)。TopicID=0 的信是一个对话，回复的 TopicID 指向它；
    /// 发件人的发件箱是 NT_Outbox 中指向对话的行
    /// </summary>
    public class Letter : DbBase, ILetter
    {
        #region ILetter 成员

        /// <summary>
        /// 发一封新信并放入发件人的发件箱，成功返回 1
        /// </summary>
        public int Add(LetterInfo Info)
        {
            // The letter insert and the outbox insert run on one connection and one transaction,
            // so the outbox row can never point at a letter that was rolled back.
            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // The caller's TopicID is overwritten so the new letter is always a
                    // conversation head. Reply only accepts heads, which it finds by TopicID = 0.
                    Info.TopicID = 0;
                    // The Select @@IDENTITY in the same batch returns the new letter's ID as the
                    // scalar result. Convert.ToInt32 turns that numeric value into an int.
                    string cmdText = "Insert Into [NT_Letter]([Sender],[Receiver],[Title],[Content],[PostTime],[PostIP],[TopicID],[IsReply],[LtType],[RelativeID],[isRead]) Values(@Sender,@Receiver,@Title,@Content,@PostTime,@PostIP,@TopicID,@IsReply,@LtType,@RelativeID,0);Select @@IDENTITY";
                    int letterid = Convert.ToInt32(DbHelper.ExecuteScalar(trans, CommandType.Text, cmdText, getParameters(Info)));
                    cmdText = "Insert Into [NT_Outbox]([UserID],[LetterID]) Values(@UserID,@LetterID)";
                    // The outbox row only references the letter. Del with dType 0 removes this row
                    // and leaves the letter in NT_Letter.
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter("@UserID", Info.Sender), new SqlParameter("@LetterID", letterid));
                    trans.Commit();
                    // Info.ID is set only after the commit, so a caller sees an ID only when both
                    // rows were saved.
                    Info.ID = letterid;
                    return 1;
                }
                catch (SqlException)
                {
                    // Only a SqlException triggers the rollback, which also undoes the letter
                    // insert when the outbox insert failed. The exception is then rethrown.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// dType 0: 从发件箱删除；1: 从收件箱删除(标记 IsDel)。返回影响的行数
        /// </summary>
        public int Del(int dType, int LetterID, int UserID)
        {
            string cmdText;
            // Only dType 0 means the sender's outbox; every other value, such as 2, takes the
            // receiver path. The sender removes the outbox row, while the receiver only sets
            // IsDel.
            if (dType == 0)
                cmdText = "Delete From [NT_Outbox] Where [LetterID]=@LetterID And [UserID]=@UserID";
            else
                cmdText = "Update [NT_Letter] Set [IsDel]=1 Where [ID]=@LetterID And [Receiver]=@UserID";
            // The result is 0 when the user does not own the matching row, for example a receiver
            // who calls Del with dType 0.
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter("@LetterID", LetterID), new SqlParameter("@UserID", UserID));
        }

        /// <summary>
        /// 在对话 Info.TopicID 中回复，信发给对话的另一方；成功返回 1，对话不存在或不是对话的一方返回 0
        /// </summary>
        public int Reply(LetterInfo Info)
        {
            int sender = 0, receiver = 0;
            string title = string.Empty;
            // Only conversation heads match. Passing the ID of a reply finds no row, and Reply
            // returns 0.
            string cmdText = "Select [Sender],[Receiver],[Title] From [NT_Letter] Where [ID]=@TopicID And [TopicID]=0";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, new SqlParameter("@TopicID", Info.TopicID)))
            {
                // When no head is found, sender and receiver stay 0. The checks below then return
                // 0 unless Info.Sender is 0 too.
                if (dr.Read())
                {
                    sender = dr.GetInt32(0);
                    receiver = dr.GetInt32(1);
                    title = dr.GetString(2);
                }
            }
            // 回复发给对话中的另一方，与页面传来的收件人无关
            if (Info.Sender == sender)
                Info.Receiver = receiver;
            else if (Info.Sender == receiver)
                Info.Receiver = sender;
            else
                return 0;
            // A null or whitespace-only title such as "  " falls back to the head's title.
            if (Info.Title == null || Info.Title.Trim() == string.Empty) Info.Title = title;
            Info.IsReply = true;

            using (SqlConnection cn = new SqlConnection(DBConfig.CnString))
            {
                cn.Open();
                SqlTransaction trans = cn.BeginTransaction();
                try
                {
                    // TopicID keeps the head's ID. Unlike Add, no identity is read back, so
                    // Info.ID is not set, and no NT_Outbox row is written for the reply.
                    cmdText = "Insert Into [NT_Letter]([Sender],[Receiver],[Title],[Content],[PostTime],[PostIP],[TopicID],[IsReply],[LtType],[RelativeID],[isRead]) Values(@Sender,@Receiver,@Title,@Content,@PostTime,@PostIP,@TopicID,@IsReply,@LtType,@RelativeID,0)";
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, getParameters(Info));
                    // This marks the head itself as replied, in the same transaction as the reply
                    // insert.
                    cmdText = "Update [NT_Letter] Set [IsReply]=1 Where [ID]=@TopicID";
                    DbHelper.ExecuteNonQuery(trans, CommandType.Text, cmdText, new SqlParameter("@TopicID", Info.TopicID));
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
        /// 把对话中发给该用户的信标为已读，返回影响的行数
        /// </summary>
        public int Read(int LetterID, int UserID)
        {
            // The update covers the head and all its replies, but only letters this user received
            // that are still unread. For example, an unread head plus two unread replies to the
            // user returns 3.
            string cmdText = "Update [NT_Letter] Set [isRead]=1 Where ([ID]=@LetterID Or [TopicID]=@LetterID) And [Receiver]=@UserID And [isRead]=0";
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter("@LetterID", LetterID), new SqlParameter("@UserID", UserID));
        }

        /// <summary>
        /// 看过通知页：该用户的通知全部标为已读
        /// </summary>
        public void UpdateNoticeMode(int UserID)
        {
            // This touches NT_Notice, not NT_Letter, and marks every unread notice of the user.
            string cmdText = "Update [NT_Notice] Set [IsRead]=1 Where [Receiver]=@UserID And [IsRead]=0";
            DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID));
        }

        /// <summary>
        /// 对话中最新一封信的内容；isMy 为 true 时只取 UserID 自己发的
        /// </summary>
        public string getNewReContent(int LetterID, bool isMy, int UserID)
        {
            // Ordering by ID descending makes the highest ID in the conversation, the latest
            // letter, the single row returned.
            string cmdText = "Select Top 1 [Content] From [NT_Letter] Where ([ID]=@LetterID Or [TopicID]=@LetterID)";
            if (isMy) cmdText += " And [Sender]=@UserID";
            cmdText += " Order By [ID] Desc";
            // @UserID is always passed even when isMy is false and the SQL does not use it. When
            // no row matches, Convert.ToString of the null scalar gives an empty string.
            return Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, cmdText, new SqlParameter("@LetterID", LetterID), new SqlParameter("@UserID", UserID)));
        }

        /// <summary>
        /// 对话中发给该用户、还没读的信数
        /// </summary>
        public int getNewReCNT(int LetterID, int UserID)
        {
            // The count spans the head and its replies, counting only unread letters addressed to
            // this user.
            string cmdText = "Select Count([ID]) From [NT_Letter] Where ([ID]=@LetterID Or [TopicID]=@LetterID) And [Receiver]=@UserID And [isRead]=0";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, cmdText, new SqlParameter("@LetterID", LetterID), new SqlParameter("@UserID", UserID)));
        }

        /// <summary>
        /// 收件箱中未读的信数
        /// </summary>
        public int InBoxCount(int UserID)
        {
            // This counts letters, not conversations. It counts only LtType 0 and skips letters
            // the receiver soft-deleted through Del.
            string cmdText = "Select Count([ID]) From [NT_Letter] Where [Receiver]=@UserID And [LtType]=0 And [isRead]=0 And [IsDel]=0";
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, cmdText, new SqlParameter("@UserID", UserID)));
        }

        /// <summary>
        /// 一封信；没有时返回 ID 为 0 的空实体
        /// </summary>
        public LetterInfo Info(int ID)
        {
            // The entity is created before the query, so a missing ID returns it with ID still at
            // its default of 0.
            LetterInfo Info = new LetterInfo();
            string cmdText = "Select [ID],[Sender],[Receiver],[Title],[Content],[PostTime],[PostIP],[TopicID],[IsReply],[LtType],[RelativeID],[isRead] From [NT_Letter] Where [ID]=@ID";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, new SqlParameter("@ID", ID)))
            {
                if (dr.Read())
                {
                    Info.ID = Convert.ToInt32(dr["ID"]);
                    Info.Sender = Convert.ToInt32(dr["Sender"]);
                    Info.Receiver = Convert.ToInt32(dr["Receiver"]);
                    Info.Title = dr["Title"].ToString();
                    Info.Content = dr["Content"].ToString();
                    Info.PostTime = Convert.ToDateTime(dr["PostTime"]);
                    Info.PostIP = dr["PostIP"].ToString();
                    Info.TopicID = Convert.ToInt32(dr["TopicID"]);
                    Info.IsReply = Convert.ToBoolean(dr["IsReply"]);
                    Info.LtType = Convert.ToInt32(dr["LtType"]);
                    Info.RelativeID = Convert.ToInt32(dr["RelativeID"]);
                    Info.IsRead = Convert.ToInt32(dr["isRead"]);
                }
            }
            return Info;
        }

        #endregion

        #region 参数
        private SqlParameter[] getParameters(LetterInfo Info)
        {
            SqlParameter[] parameters = {
                new SqlParameter("@Sender", SqlDbType.Int, 4),
                new SqlParameter("@Receiver", SqlDbType.Int, 4),
                new SqlParameter("@Title", SqlDbType.NVarChar, 50),
                new SqlParameter("@Content", SqlDbType.NVarChar, 1000),
                new SqlParameter("@PostTime", SqlDbType.DateTime, 8),
                new SqlParameter("@PostIP", SqlDbType.VarChar, 15),
                new SqlParameter("@TopicID", SqlDbType.Int, 4),
                new SqlParameter("@IsReply", SqlDbType.Bit),
                new SqlParameter("@LtType", SqlDbType.Int, 4),
                new SqlParameter("@RelativeID", SqlDbType.Int, 4)};
            parameters[0].Value = Info.Sender;
            parameters[1].Value = Info.Receiver;
            // Null strings are sent as empty strings rather than DBNull.
            parameters[2].Value = Info.Title ?? string.Empty;
            parameters[3].Value = Info.Content ?? string.Empty;
            // An unset PostTime (DateTime.MinValue) is replaced with the local server time, since
            // SQL DateTime cannot hold year 1.
            parameters[4].Value = Info.PostTime == DateTime.MinValue ? DateTime.Now : Info.PostTime;
            parameters[5].Value = Info.PostIP ?? string.Empty;
            parameters[6].Value = Info.TopicID;
            parameters[7].Value = Info.IsReply;
            parameters[8].Value = Info.LtType;
            parameters[9].Value = Info.RelativeID;
            return parameters;
        }
        #endregion
    }
}

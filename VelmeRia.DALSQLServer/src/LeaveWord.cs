/*
 * Reads and writes messages left between users in NT_LeaveWord. Edit inserts or updates a message
 * and stamps it with the current time and the client IP. Delete removes a message only when the
 * given user is its sender or receiver. CheckAuthority reads the owner's message-privacy setting
 * from NT_UserSetting and passes it to the inherited CheckPrivacy. Delete and CheckAuthority open
 * their own connection, run every step on it, and close it in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Common;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// LeaveWordInfo 数据访问层
    /// </summary>
    public class LeaveWord : DbBase, ILeaveWord
    {
        /// <summary>
        /// The insert text is built first and replaced by an update when id &gt; 0. So id 0 or a
        /// negative id creates a row with IsLock 0, while id 5 rewrites row 5 and leaves its IsLock
        /// alone. The result is the affected row count, which is 0 for an update of a missing id.
        /// </summary>
        int ILeaveWord.Edit(int id, int senderId, int receiverId, string content)
        {
            var cmdText = "insert into NT_LeaveWord (Sender,Receiver,Content,PostTime,PostIP,IsLock)";
            cmdText += " values (" + senderId + "," + receiverId + ",@Content,@PostTime,@PostIP,0)";
            if (id > 0)
            {
                cmdText = "update NT_LeaveWord set Sender=" + senderId + ",Receiver=" + receiverId + ",Content=@Content,PostTime=@PostTime,PostIP=@PostIP where ID=" + id;
            }
            var parameter = new SqlParameter("@Content", SqlDbType.NVarChar, 200)
            {
                Value = content
            };
            // The same three parameters serve both the insert and the update text, so both
            // statements must keep using these names.
            var ipParameter = new SqlParameter("@PostIP", SqlDbType.VarChar)
            {
                Value = Public.GetClientIP()
            };
            var timeParameter = new SqlParameter("@PostTime", SqlDbType.DateTime)
            {
                Value = DateTime.Now
            };
            return DbHelper.ExecuteNonQuery(CommandType.Text, cmdText, new SqlParameter[] { parameter, ipParameter, timeParameter });
        }

        /// <summary>
        /// 删除我收到和发出的留言。
        /// </summary>
        int ILeaveWord.Delete(int userId, int id)
        {
            var conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            try
            {
                // Ownership check: the row counts only if the user sent or received it. A missing
                // row and someone else's row both return -1, which callers can tell apart from a
                // delete count of 0 or 1.
                string cmdText = "select count(ID) from NT_LeaveWord where ID=" + id + " and (Sender=" + userId + " or Receiver=" + userId + ")";
                int icount = (int)DbHelper.ExecuteScalar(conn, CommandType.Text, cmdText, null);
                if (icount < 1) return -1;
                // The delete filters by ID alone, because the count above has already confirmed
                // the user's link to that row.
                cmdText = "delete from NT_LeaveWord where ID=" + id;
                return DbHelper.ExecuteNonQuery(conn, CommandType.Text, cmdText, null);
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }

        bool ILeaveWord.CheckAuthority(int guestId, int masterId)
        {
            var conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            try
            {
                // This default holds when the owner has no settings row or the column is NULL.
                EnumPrivacy privLeaveWord = EnumPrivacy.朋友;
                string cmdText = "select PrivLeaveWord from NT_UserSetting where UserID=" + masterId;
                IDataReader dr = DbHelper.ExecuteReader(conn, CommandType.Text, cmdText, null);
                if (dr.Read())
                {
                    if (!dr.IsDBNull(0)) privLeaveWord = (EnumPrivacy)dr.GetInt32(0);
                }
                // The reader is closed before CheckPrivacy runs, because it reuses this
                // connection, and an open reader would block further commands on it.
                dr.Close();
                return CheckPrivacy(conn, privLeaveWord, guestId, masterId);
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
    }
}

/*
 * Keeps one notepad row per user in NT_NotePad. GetContent reads the text by user id. SaveNote
 * updates the user's row if one exists and inserts one otherwise, using a single connection for
 * both the check and the write. GetNoteInfo loads a row by its own ID into a NotePadInfo.
 * Authority grants access to the owner alone.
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
    /// NotepadInfo 数据访问层
    /// </summary>
    public class Notepad : DbBase, INotepad
    {
        public string GetContent(int UserID)
        {
            string cmdText = "select Content from NT_NotePad where UserID=" + UserID;
            // With no row for the user, ExecuteScalar yields null and Convert.ToString turns it
            // into an empty string, so callers never get null.
            return Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, cmdText, null));
        }
        public int SaveNote(int UserID, string Content)
        {
            SqlConnection conn = new SqlConnection(DBConfig.CnString);
            conn.Open();
            try
            {
                string strSql = "select Count(ID) from NT_NotePad where UserID=@UserID";
                // One parameter array is shared by the count, the update and the insert. The count
                // uses only @UserID, and the update uses only @Content, so LastPostTime and
                // LastPostIP change on insert only.
                SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@Content",SqlDbType.NVarChar,4000),
				new SqlParameter("@UserID",SqlDbType.Int,4),
				new SqlParameter("@LastPostIP",SqlDbType.VarChar)};
                parameters[0].Value = Content;
                parameters[1].Value = UserID;
                parameters[2].Value = Public.GetClientIP();
                int count = Convert.ToInt32(DbHelper.ExecuteScalar(conn, CommandType.Text, strSql, parameters));
                // Any existing row for the user selects the update path. Only a count of 0
                // inserts, so each user keeps a single notepad row.
                if (count > 0)
                {
                    String cmdText = "update NT_NotePad set Content=@Content where UserID=" + UserID.ToString();
                    return DbHelper.ExecuteNonQuery(conn, CommandType.Text, cmdText, parameters);
                }
                else
                {
                    // The time is written into the SQL text in the "s" sortable format
                    // (yyyy-MM-ddTHH:mm:ss), so it does not depend on the server's culture
                    // settings.
                    String cmdText = "insert into NT_NotePad (UserID,Content,LastPostTime,LastPostIP,IsLock) values (@UserID,@Content,'" + System.DateTime.Now.ToString("s") + "',@LastPostIP,0)";
                    return DbHelper.ExecuteNonQuery(conn, CommandType.Text, cmdText, parameters);
                }
            }
            catch (SqlException E)
            {
                throw E;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
        }
        /// <summary>
        /// Info.ID is set before the query. When no row matches, the caller gets an object carrying
        /// the requested ID with every other field at its default.
        /// </summary>
        public NotePadInfo GetNoteInfo(int NoteID)
        {
            NotePadInfo Info = new NotePadInfo();
            Info.ID = NoteID;
            string cmdText = "select * from NT_NotePad where ID=" + NoteID.ToString();
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, cmdText, null);
            if (dr.Read())
            {
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                Info.Content = Convert.ToString(dr["Content"].ToString());
                Info.LastPostTime = Convert.ToDateTime(dr["LastPostTime"].ToString());
                Info.LastPostIP = Convert.ToString(dr["LastPostIP"].ToString());
                // IsLock is read through its string form. A bit column gives "True" or "False",
                // which Convert.ToBoolean accepts.
                Info.IsLock = Convert.ToBoolean(dr["IsLock"].ToString());
            }
            dr.Close();
            return Info;
        }
        bool INotepad.Authority(int guest, int masterid)
        {
            // Only the owner passes; any other guest id is refused.
            return guest == masterid;
        }
    }
}

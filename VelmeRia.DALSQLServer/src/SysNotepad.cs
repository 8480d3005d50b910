/*
 * Stores and reads messages in the NT_SysNotepad table through DbHelper. Add inserts a message
 * with its reply columns left empty, Reply later fills those columns for one row chosen by ID, Del
 * removes a row by ID, and Info loads one row into a SysNotepadInfo. Add and Reply share
 * getParameters, which binds all nine typed parameters from the model; each SQL text uses only the
 * ones it names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 模块类
    /// </summary>
    public class SysNotepad : DbBase, ISysNotepad
    {
        /// <summary>
        /// 添加留言
        /// </summary>
        /// <param name="Info">模型</param>
        public int Add(SysNotepadInfo Info)
        {
            SqlParameter[] prams = getParameters(Info);
            // Only UserID, Content, PostTime and PostIP are taken from the model; Replier is
            // written as 0 rather than null, which Info relies on because it converts Replier
            // without a DBNull check.
            string sqlStr = "Insert Into [NT_SysNotepad]([UserID],[Content],[PostTime],[PostIP],[ReplyContent],[Replier],[ReplyTime],[ReplyIP]) Values(@UserID,@Content,@PostTime,@PostIP,null,0,null,null)";
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, prams));
        }

        public int Reply(SysNotepadInfo Info)
        {
            SqlParameter[] prams = getParameters(Info);
            // Info.ID must hold an existing row's ID; with no match the update changes nothing.
            string sqlStr = "Update [NT_SysNotepad] Set [ReplyContent]=@ReplyContent,[Replier]=@Replier,[ReplyTime]=@ReplyTime,[ReplyIP]=@ReplyIP Where [ID]=@ID";
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, prams));
        }

        public int Del(int ID)
        {
            // The integer is appended as a literal, so ID 7 gives "... Where [ID]=7".
            string sqlStr = "Delete From [NT_SysNotepad] Where [ID]=" + ID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sqlStr, null));
        }

        public SysNotepadInfo Info(int ID)
        {
            // If no row matches, this freshly constructed instance is returned unchanged rather
            // than null.
            SysNotepadInfo Info = new SysNotepadInfo();
            string sqlStr = "Select [ID],[UserID],[Content],[PostTime],[PostIP],[ReplyContent],[Replier],[ReplyTime],[ReplyIP] From [NT_SysNotepad] Where [ID]=" + ID;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sqlStr, null);
            if (dr.Read())
            {
                // ID, UserID and Replier have no DBNull check; a NULL would become an empty string
                // and make Convert.ToInt32 throw a FormatException.
                Info.ID = Convert.ToInt32(dr["ID"].ToString());
                Info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                if (dr["Content"] != DBNull.Value) Info.Content = dr["Content"].ToString();
                if (dr["PostTime"] != DBNull.Value) Info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value) Info.PostIP = dr["PostIP"].ToString();
                if (dr["ReplyContent"] != DBNull.Value) Info.ReplyContent = dr["ReplyContent"].ToString();
                Info.Replier = Convert.ToInt32(dr["Replier"].ToString());
                if (dr["ReplyTime"] != DBNull.Value) Info.ReplyTime = Convert.ToDateTime(dr["ReplyTime"].ToString());
                if (dr["ReplyIP"] != DBNull.Value) Info.ReplyIP = dr["ReplyIP"].ToString();
            }
            // Only the first row is read before the reader is closed.
            dr.Close();
            return Info;
        }

        /// <summary>
        /// 初始化SysNotepadInfo参数
        /// </summary>
        private SqlParameter[] getParameters(SysNotepadInfo Info)
        {
            SqlParameter[] prams = {
									   new SqlParameter("@ID",SqlDbType.Int,4),
									   new SqlParameter("@UserID",SqlDbType.Int,4),
									   new SqlParameter("@Content",SqlDbType.NVarChar,200),
									   new SqlParameter("@PostTime",SqlDbType.DateTime,8),
									   new SqlParameter("@PostIP",SqlDbType.VarChar,15),
									   new SqlParameter("@ReplyContent",SqlDbType.NVarChar,200),
									   new SqlParameter("@Replier",SqlDbType.Int,4),
									   new SqlParameter("@ReplyTime",SqlDbType.DateTime,8),
									   new SqlParameter("@ReplyIP",SqlDbType.VarChar,15)};
            // Indexes must stay in step with the array above, so index 6 is @Replier and index 8
            // is @ReplyIP.
            prams[0].Value = Info.ID;
            prams[1].Value = Info.UserID;
            prams[2].Value = Info.Content;
            prams[3].Value = Info.PostTime;
            prams[4].Value = Info.PostIP;
            prams[5].Value = Info.ReplyContent;
            prams[6].Value = Info.Replier;
            prams[7].Value = Info.ReplyTime;
            prams[8].Value = Info.ReplyIP;
            return prams;
        }
    }
}

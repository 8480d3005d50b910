/*
 * Keeps per-user location entries in NT_FootPrint, each with X and Y coordinates stored as
 * strings, a name, content text, an arrival time, an add time, a zoom value and a user ID. Add,
 * Delete, List and GetInfo each run one parameterized statement through DbHelper. Exist counts
 * rows that match a user and an exact coordinate pair. Add does not call Exist, so duplicate
 * coordinates are kept out only when a caller checks Exist before adding.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using System.Collections.Generic;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 数据查询类FootPrint
    /// </summary>
    public class FootPrint : DbBase, IFootPrint
    {
        #region 客户端足迹

        /// <summary>
        /// 客户端签到
        /// </summary>
        public int Add(PrintFootInfo info)
        {
            SqlParameter[] pramas = getParameters(info);
            // The statement binds eight of the nine parameters; @ID is built but not referenced,
            // so Info.ID does not reach the table.
            string sql = "insert into NT_FootPrint(X,Y,Name,Content,ArrivedTime,AddTime,Zoom,UserID) values(@X,@Y,@Name,@Content,@ArrivedTime,@AddTime,@Zoom,@UserID)";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, pramas);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Delete(int ID)
        {
            SqlParameter cmdID = new SqlParameter("@ID", SqlDbType.Int, 4);
            cmdID.Value = ID;
            // An ID that matches no row deletes nothing, and the method returns whatever DbHelper
            // reports for that.
            string sql = "delete from NT_FootPrint where ID=@ID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, cmdID);
        }
        /// <summary>
        /// 足迹列表
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public List<PrintFootInfo> List(int UserID)
        {
            List<PrintFootInfo> list = new List<PrintFootInfo>();
            SqlParameter cmdUserID = new SqlParameter("@UserID", SqlDbType.Int, 4);
            cmdUserID.Value = UserID;
            // The ordinals read below follow this column order, so reordering the Select list
            // means changing every index in both List and GetInfo.
            string sql = "select ID,X,Y,Name,Content,ArrivedTime,AddTime,Zoom,UserID from NT_FootPrint where UserID=@UserID";
            // The reader is disposed when this block ends, even if reading throws.
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, cmdUserID))
            {
                while (dr.Read())
                {
                    PrintFootInfo info = new PrintFootInfo();
                    // ID, ArrivedTime and AddTime are read without IsDBNull checks and must be
                    // non-NULL; NULL text columns become "", and a NULL Zoom or UserID becomes 0.
                    info.ID = dr.GetInt32(0);
                    info.X = dr.IsDBNull(1) ? "" : dr.GetString(1);
                    info.Y = dr.IsDBNull(2) ? "" : dr.GetString(2);
                    info.Name = dr.IsDBNull(3) ? "" : dr.GetString(3);
                    info.Content = dr.IsDBNull(4) ? "" : dr.GetString(4);
                    info.ArrivedTime = dr.GetDateTime(5);
                    info.AddTime = dr.GetDateTime(6);
                    info.Zoom = dr.IsDBNull(7) ? 0 : dr.GetInt32(7);
                    info.UserID = dr.IsDBNull(8) ? 0 : dr.GetInt32(8);
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取签到信息
        /// </summary>
        public PrintFootInfo GetInfo(int ID)
        {
            SqlParameter cmdID = new SqlParameter("@ID", SqlDbType.Int, 4);
            cmdID.Value = ID;
            // This object is returned as constructed when no row has this ID.
            PrintFootInfo info = new PrintFootInfo();
            string sql = "select ID,X,Y,Name,Content,ArrivedTime,AddTime,Zoom,UserID from NT_FootPrint where ID=@ID";
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, cmdID))
            {
                // Only the first matching row is read.
                if (dr.Read())
                {
                    info.ID = dr.GetInt32(0);
                    info.X = dr.IsDBNull(1) ? "" : dr.GetString(1);
                    info.Y = dr.IsDBNull(2) ? "" : dr.GetString(2);
                    info.Name = dr.IsDBNull(3) ? "" : dr.GetString(3);
                    info.Content = dr.IsDBNull(4) ? "" : dr.GetString(4);
                    info.ArrivedTime = dr.GetDateTime(5);
                    info.AddTime = dr.GetDateTime(6);
                    info.Zoom = dr.IsDBNull(7) ? 0 : dr.GetInt32(7);
                    info.UserID = dr.IsDBNull(8) ? 0 : dr.GetInt32(8);
                }
            }
            return info;
        }
        /// <summary>
        /// 源记录判断
        /// </summary>
        public bool Exist(int userid, string x, string y)
        {
            SqlParameter[] pramas = new SqlParameter[3];
            pramas[0] = new SqlParameter("@UserId", SqlDbType.Int, 4);
            pramas[0].Value = userid;
            pramas[1] = new SqlParameter("@X", SqlDbType.NVarChar, 50);
            pramas[1].Value = x;
            pramas[2] = new SqlParameter("@Y", SqlDbType.NVarChar, 50);
            pramas[2].Value = y;
            // X and Y are compared as text, so "1.5" and "1.50" count as different points; case
            // and accent matching follow the columns' collation.
            string sql = "select count(id) from NT_FootPrint where userid=@UserId and x=@X and Y=@Y";
            int scalaRe = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, pramas));
            // Any count above zero gives true, including when several matching rows are already
            // stored.
            return scalaRe > 0 ? true : false;

        }
        /// <summary>
        /// The declared sizes limit the text sent: 50 characters for X, Y and Name and 2000 for
        /// Content, and Exist declares X and Y with the same size of 50.
        /// </summary>
        private SqlParameter[] getParameters(PrintFootInfo Info)
        {
            SqlParameter[] pramas = new SqlParameter[9];
            pramas[0] = new SqlParameter("@ID", SqlDbType.Int, 4);
            pramas[0].Value = Info.ID;
            pramas[1] = new SqlParameter("@X", SqlDbType.NVarChar, 50);
            pramas[1].Value = Info.X;
            pramas[2] = new SqlParameter("@Y", SqlDbType.NVarChar, 50);
            pramas[2].Value = Info.Y;
            pramas[3] = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
            pramas[3].Value = Info.Name;
            pramas[4] = new SqlParameter("@Content", SqlDbType.NVarChar, 2000);
            pramas[4].Value = Info.Content;
            pramas[5] = new SqlParameter("@ArrivedTime", SqlDbType.DateTime, 8);
            pramas[5].Value = Info.ArrivedTime;
            pramas[6] = new SqlParameter("@AddTime", SqlDbType.DateTime, 8);
            pramas[6].Value = Info.AddTime;
            pramas[7] = new SqlParameter("@Zoom", SqlDbType.Int, 4);
            pramas[7].Value = Info.Zoom;
            pramas[8] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            pramas[8].Value = Info.UserID;
            return pramas;
        }
        #endregion

    }
}

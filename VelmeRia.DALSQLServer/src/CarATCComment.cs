/*
 * Stores, reads, changes and deletes rows of the NT_CarATCComment table, one comment per row,
 * through the shared DbHelper. Add and Update take their parameters from the same getParameters
 * array, so the @ names built there must match the names used in both statements. GetInfo and
 * Delete build a single @ID parameter instead. The write methods return whatever
 * DbHelper.ExecuteNonQuery reports for their statement.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.Common;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 商户留言操作类
    /// </summary>
    public class CarATCComment : DbBase,ICarATCComment
    {
        /// <summary>
        /// 增加商户留言
        /// </summary>
        /// <param name="caratccommentinfo">出入参数caratccommentinfo商户留言实体对象</param>
        /// <returns>成功返回当前记录编号,不成功返回-1,返回错误-2</returns>
        public int Add(CarATCCommentInfo caratccommentinfo)
        {
            // The array also carries @ID, but the insert text does not reference it, so the new
            // row's ID comes from the table rather than from the entity.
            SqlParameter[] parameters = getParameters(caratccommentinfo);
            string sql = "insert into NT_CarATCComment(Content,ATCID,UserID,CreatTime,isLock,IP) values(@Content,@ATCID,@UserID,@CreatTime,@isLock,@IP)";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }
        /// <summary>
        /// 获取商户留言实体对象
        /// </summary>
        /// <param name="ID">编号</param>
        /// <returns>实体对象</returns>
        public CarATCCommentInfo GetInfo(int ID)
        {
            CarATCCommentInfo caratccommentinfo = new CarATCCommentInfo();
            SqlParameter parameter = new SqlParameter("@ID", SqlDbType.Int, 4);
            parameter.Value = ID;
            string sql = "select ID,Content,ATCID,UserID,CreatTime,isLock,IP from NT_CarATCComment where ID=@ID";
            // Columns are read by position below, so the select list must keep the order ID,
            // Content, ATCID, UserID, CreatTime, isLock, IP.
            IDataReader Info_IRd = DbHelper.ExecuteReader(CommandType.Text, sql, parameter);
            if (Info_IRd.Read())
            {
                caratccommentinfo.ID = Info_IRd.GetInt32(0);
                caratccommentinfo.Content = Info_IRd.GetString(1);
                caratccommentinfo.ATCID = Info_IRd.GetInt32(2);
                caratccommentinfo.UserID = Info_IRd.GetInt32(3);
                caratccommentinfo.CreatTime = Info_IRd.GetDateTime(4);
                // isLock is stored as an int and cast back to EnumIsLock here, the inverse of the
                // (int) cast in getParameters.
                caratccommentinfo.isLock = (EnumIsLock)Info_IRd.GetInt32(5);
                caratccommentinfo.IP = Info_IRd.GetString(6);
            }
            else {
                // An ID with no matching row yields null rather than an empty entity, so callers
                // must check for null before using the result.
                caratccommentinfo = null;
            }
            Info_IRd.Close();
            return caratccommentinfo;
        }
        /// <summary>
        /// 删除商户留言
        /// </summary>
        /// <param name="ID">编号</param>
        /// <returns>成功返回当前记录编号,不成功返回-1,返回错误-2</returns>
        public int Delete(int ID)
        {
            SqlParameter parameter = new SqlParameter("@ID", SqlDbType.Int, 4);
            parameter.Value = ID;
            string sql = "delete from NT_CarATCComment where ID=@ID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameter);
        }
        /// <summary>
        /// 更新商户留言
        /// </summary>
        /// <param name="caratccommentinfo">出入参数caratccommentinfo商户留言实体对象</param>
        /// <returns>成功返回当前记录编号,不成功返回-1,返回错误-2</returns>
        public int Update(CarATCCommentInfo caratccommentinfo)
        { 
            // Unlike Add, the update uses @ID in its where clause, so the entity's ID picks the
            // row, and an ID with no row changes nothing.
            SqlParameter[] parameters = getParameters(caratccommentinfo);
            string sql = "update NT_CarATCComment set Content=@Content,ATCID=@ATCID,UserID=@UserID,CreatTime=@CreatTime,isLock=@isLock,IP=@IP where ID=@ID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }
        /// <summary>
        /// Builds the seven typed parameters shared by Add and Update, one per column, with Content
        /// limited to 200 characters.
        /// </summary>
        private SqlParameter[] getParameters(CarATCCommentInfo Info)
        {
            SqlParameter[] p = new SqlParameter[7];
            p[0] = new SqlParameter("@ID", SqlDbType.Int, 4);
            p[0].Value = Info.ID;
            p[1] = new SqlParameter("@Content", SqlDbType.NVarChar,200);
            p[1].Value = Info.Content;
            p[2] = new SqlParameter("@ATCID", SqlDbType.Int, 4);
            p[2].Value = Info.ATCID;
            p[3] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            p[3].Value = Info.UserID;
            p[4] = new SqlParameter("@CreatTime", SqlDbType.DateTime, 8);
            p[4].Value = Info.CreatTime;
            p[5] = new SqlParameter("@isLock", SqlDbType.Int, 4);
            p[5].Value = (int)Info.isLock;
            p[6] = new SqlParameter("@IP", SqlDbType.NVarChar, 15);
            p[6].Value = Info.IP;
            return p;
        }
    }
}

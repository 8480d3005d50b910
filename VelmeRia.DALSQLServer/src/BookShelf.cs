/*
 * Reads and writes rows of the Nt_BookShelf table through DbHelper. Add and Edit both take their
 * SQL parameters from one entity via getParameters, so the names there must match the placeholders
 * in both statements. Del and Info build their SQL text from integer arguments and pass no
 * parameters. Info opens a data reader, copies at most one row into a new entity and closes the
 * reader before returning.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    public class BookShelf: DbBase,IBookShelf
    {
        /// <summary>
        /// 添加资源
        /// </summary>
        /// <param name="Info">资源实体</param>
        /// <returns></returns>
       public int Add(BookShelfInfo Info)
        {
            // The array also carries @ID, which this insert never references; ID is not in the
            // column list, so Info.ID is not written.
            SqlParameter[] parameters = getParameters(Info);
            string sql = "Insert Into [Nt_BookShelf]([ShelfPic],[ShelfUrl],[ShelfName],[ShelfIntro],[ShelfType],[GroupID],[UserID]) Values(@ShelfPic,@ShelfUrl,@ShelfName,@ShelfIntro,@ShelfType,@GroupID,@UserID)";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }
       /// <summary>
       /// 编辑资源
       /// </summary>
       /// <param name="Info">资源实体</param>
       /// <returns></returns>
        public int Edit(BookShelfInfo Info)
       {
          SqlParameter[] parameters = getParameters(Info);
          // Rows are matched on both GroupID and ID, so a record whose GroupID differs from
          // Info.GroupID is left unchanged. UserID is sent but not updated, and GroupID itself
          // can't be changed through this statement.
          string sql = "Update [Nt_BookShelf] Set [ShelfPic]=@ShelfPic,[ShelfUrl]=@ShelfUrl,[ShelfName]=@ShelfName,[ShelfIntro]=@ShelfIntro,[ShelfType]=@ShelfType Where [GroupID]=@GroupID And [ID]=@ID";
          return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
       }
       /// <summary>
       /// 删除资源
       /// </summary>
       /// <param name="ID">ID</param>
       /// <param name="GroupID">GroupID</param>
       /// <returns></returns>
        public int Del(int ID,int GroupID)
       {
           // Both IDs must match, so an ID that belongs to another group deletes nothing.
           string sql = "Delete From Nt_BookShelf Where ID="+ID+" And GroupID="+GroupID;
           return DbHelper.ExecuteNonQuery(CommandType.Text, sql,null);
       }
       /// <summary>
       /// 资源实体
       /// </summary>
       /// <param name="ID">ID</param>
       /// <returns></returns>
        public BookShelfInfo Info(int ID)
        {
            // A fresh entity is returned even when no row has this ID, so callers get default
            // field values rather than null.
            BookShelfInfo info = new BookShelfInfo();
            string sql = "Select [ID],[ShelfPic],[ShelfUrl],[ShelfName],[ShelfIntro],[ShelfType],[GroupID],[UserID] From [Nt_BookShelf] Where [ID]=" + ID;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text,sql,null);
            if (dr.Read())
            {
                info.ID = Convert.ToInt32(dr["ID"].ToString());
                // The four text columns are copied only when they are not DBNull, otherwise the
                // entity keeps its defaults; the integer columns go through ToString and then
                // Convert.ToInt32.
                if (dr["ShelfPic"] != DBNull.Value)
                   info.ShelfPic = dr["ShelfPic"].ToString();
                if (dr["ShelfUrl"] != DBNull.Value)
                   info.ShelfUrl = dr["ShelfUrl"].ToString();
                if (dr["ShelfName"] != DBNull.Value)
                   info.ShelfName = dr["ShelfName"].ToString();
                if (dr["ShelfIntro"] != DBNull.Value)   
                   info.ShelfIntro = dr["ShelfIntro"].ToString();
                info.ShelfType =  Convert.ToInt32(dr["ShelfType"].ToString());
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
            }
            dr.Close();
            return info;
        }
        /// <summary>
        /// 设定输入数据
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        private SqlParameter[] getParameters(BookShelfInfo Info)
        {
            // Add and Edit share this index order and these sizes; the NVarChar sizes (100, 100,
            // 100, 200) set the length sent for each text value.
            SqlParameter[] parameters = new SqlParameter[8];
            parameters[0] = new SqlParameter("@ID", SqlDbType.Int, 4);
            parameters[0].Value = Info.ID;
            parameters[1] = new SqlParameter("@ShelfPic", SqlDbType.NVarChar, 100);
            parameters[1].Value = Info.ShelfPic;
            parameters[2] = new SqlParameter("@ShelfUrl", SqlDbType.NVarChar, 100);
            parameters[2].Value = Info.ShelfUrl;
            parameters[3] = new SqlParameter("@ShelfName", SqlDbType.NVarChar, 100);
            parameters[3].Value = Info.ShelfName;
            parameters[4] = new SqlParameter("@ShelfIntro", SqlDbType.NVarChar, 200);
            parameters[4].Value = Info.ShelfIntro;
            parameters[5] = new SqlParameter("@ShelfType", SqlDbType.Int, 4);
            parameters[5].Value = Info.ShelfType;
            parameters[6] = new SqlParameter("@GroupID", SqlDbType.Int, 4);
            parameters[6].Value = Info.GroupID;
            parameters[7] = new SqlParameter("@UserID", SqlDbType.Int, 4);
            parameters[7].Value =Info.UserID;
            return parameters;
        }

    }
}

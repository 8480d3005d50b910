/*
 * Stores and reads keyword-tagged entries in the NT_Ads table, each with a keyword, content text,
 * a view counter and a company ID. Add and Edit first run a count query that rejects a keyword
 * already in use elsewhere, returning -1, and only then write. Both take their values from the
 * array that getParameters builds. List, Info and AllKeywords copy reader columns into AdsInfo
 * objects or a comma-joined string, while AddViewTime and Del change one row by its numeric ID.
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
    /// 数据查询类Ads
    /// </summary>
    public class Ads : DbBase, IAds
    {
        #region 广告

        /// <summary>
        /// 添加广告
        /// </summary>
        public int Add(VelmeRia.Model.AdsInfo Info)
        {
            SqlParameter[] pramas = getParameters(Info);
            //验证关键词
            string sql = "Select Count([ID]) From [NT_Ads] Where [keyword]=@keyword And [CompanyID]!=@CompanyID";

            // A keyword counts as taken only when another company holds it: if company 3 owns "x",
            // Add for company 5 with "x" gets a count of 1 and returns -1, while company 3 may add
            // "x" again.
            int scalaRe = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, pramas));
            if (scalaRe > 0) return -1;

            sql = "Insert Into [NT_Ads]([keyword],[Content],[ViewTime],[CompanyID]) Values(@keyword,@Content,@ViewTime,@CompanyID)";
            // The insert names no ID column and no @ID, so the ID set on Info is not written; the
            // result is whatever DbHelper.ExecuteNonQuery returns, converted to int.
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, pramas));
        }
        /// <summary>
        /// 修改广告
        /// </summary>
        public int Edit(VelmeRia.Model.AdsInfo Info)
        {
            SqlParameter[] pramas = getParameters(Info);
            //验证关键词
            string sql = "Select Count([ID]) From [NT_Ads] Where [keyword]=@keyword And [ID]!=@ID";

            // Unlike Add, this check ignores CompanyID and excludes only this row's own ID, so
            // moving to a keyword that any other row uses returns -1 even within one company.
            int scalaRe = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, pramas));
            if (scalaRe > 0) return -1;

            // ViewTime is not in the Set list, so an edit keeps the stored view count.
            sql = "Update [NT_Ads] Set [keyword]=@keyword,[Content]=@Content,[CompanyID]=@CompanyID Where [ID]=@ID";
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sql, pramas));
        }
        /// <summary>
        /// 增加查看次数
        /// </summary>
        public void AddViewTime(int ID)
        {
            // SQL Server adds one to the stored value within the statement, so nothing is read and
            // written back here; an ID with no row changes nothing.
            string sql = "Update [NT_Ads] Set [ViewTime]=[ViewTime]+1 Where [ID]=" + ID;
            DbHelper.ExecuteNonQuery(CommandType.Text, sql, null);
        }
        /// <summary>
        /// 删除广告
        /// </summary>
        public void Del(int ID)
        {
            string sql = "Delete From [NT_Ads] Where [ID]=" + ID; ;
            DbHelper.ExecuteNonQuery(CommandType.Text, sql, null);
        }
        /// <summary>
        /// 关键词查询
        /// </summary>
        public List<VelmeRia.Model.AdsInfo> List(string key)
        {
            List<VelmeRia.Model.AdsInfo> list = new List<VelmeRia.Model.AdsInfo>();

            SqlParameter cmdKey = new SqlParameter("@key", SqlDbType.NVarChar, 100);
            // A null key becomes empty, giving Like '%%', which matches every row whose keyword is
            // not NULL; any % or _ inside key acts as a Like wildcard.
            cmdKey.Value = key ?? "";
            string sql = "Select [ID],[keyword],[Content],[ViewTime],[CompanyID] From [NT_Ads] Where [keyword] Like '%' + @key + '%'";
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, sql, cmdKey);
            while (reader.Read())
            {
                VelmeRia.Model.AdsInfo t = new VelmeRia.Model.AdsInfo();
                // ID, ViewTime and CompanyID go through ToString, so they must be non-NULL: DBNull
                // would become an empty string that Convert.ToInt32 cannot parse.
                t.ID = Convert.ToInt32(reader["ID"].ToString());
                if (reader["keyword"] != DBNull.Value) t.keyword = reader["keyword"].ToString();
                if (reader["Content"] != DBNull.Value) t.Content = reader["Content"].ToString();
                t.ViewTime = Convert.ToInt32(reader["ViewTime"].ToString());
                t.CompanyID = Convert.ToInt32(reader["CompanyID"].ToString());
                list.Add(t);
            }
            reader.Close();
            return list;
        }
        /// <summary>
        /// 获取广告信息
        /// </summary>
        public VelmeRia.Model.AdsInfo Info(int ID)
        {
            // When no row has this ID, the object is returned exactly as constructed, with no
            // field set from the table.
            VelmeRia.Model.AdsInfo info = new VelmeRia.Model.AdsInfo();

            string sql = "Select [ID],[keyword],[Content],[ViewTime],[CompanyID] From [NT_Ads] Where [ID]=" + ID;
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, sql, null);
            if (reader.Read())
            {
                info.ID = Convert.ToInt32(reader["ID"].ToString());
                if (reader["keyword"] != DBNull.Value) info.keyword = reader["keyword"].ToString();
                if (reader["Content"] != DBNull.Value) info.Content = reader["Content"].ToString();
                info.ViewTime = Convert.ToInt32(reader["ViewTime"].ToString());
                info.CompanyID = Convert.ToInt32(reader["CompanyID"].ToString());
            }
            reader.Close();
            return info;
        }

        /// <summary>
        /// 获取所有关键词
        /// </summary>
        public string AllKeywords()
        {
            StringBuilder str = new StringBuilder();
            string sql = "select distinct keyword from NT_Ads";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, null);
            while (dr.Read())
            {
                // GetString is called without a null check, so no row may carry a NULL keyword; a
                // comma inside a keyword cannot be told apart from the separator.
                str.Append(dr.GetString(0));
                str.Append(",");
            }
            dr.Close();
            string returnStr = str.ToString();
            // Drops the trailing comma: keywords "a" and "b" build "a,b," and return "a,b"; with
            // no rows the result stays empty. With no Order By, the order is whatever the server
            // returns.
            if (!string.IsNullOrEmpty(returnStr))
                returnStr = returnStr.Substring(0, returnStr.Length - 1);
            return returnStr;
        }

        /// <summary>
        /// Builds the five named parameters that Add and Edit share; each statement binds only the
        /// names its SQL text references.
        /// </summary>
        private SqlParameter[] getParameters(VelmeRia.Model.AdsInfo Info)
        {
            SqlParameter[] pramas = new SqlParameter[5];
            pramas[0] = new SqlParameter("@ID", SqlDbType.Int, 4);
            pramas[0].Value = Info.ID;
            pramas[1] = new SqlParameter("@keyword", SqlDbType.NVarChar, 100);
            pramas[1].Value = Info.keyword;
            pramas[2] = new SqlParameter("@Content", SqlDbType.NText);
            pramas[2].Value = Info.Content;
            pramas[3] = new SqlParameter("@ViewTime", SqlDbType.Int, 4);
            pramas[3].Value = Info.ViewTime;
            pramas[4] = new SqlParameter("@CompanyID", SqlDbType.Int, 4);
            pramas[4].Value = Info.CompanyID;
            return pramas;
        }

        #endregion
    }
}

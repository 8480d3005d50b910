/*
 * Reads and writes company rows in NT_Company through DbHelper and maps each row to a CompanyInfo.
 * Add and Edit build one parameter array with getParameters. Each uses that array for a duplicate
 * check and then for the write. A row counts as a duplicate when both the company name and the
 * province match. Del removes a company together with its NT_Ads rows inside a single transaction
 * on a connection it opens itself. List and Info read rows with a data reader and copy the
 * nullable text columns only when they are not DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using VelmeRia.Config;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 此类处理企业信息
    /// </summary>
    public class Company : DbBase, ICompany
    {
        /// <summary>
        /// 添加企业信息
        /// </summary>
        /// <param name="Info">企业信息</param>
        /// <returns></returns>
        public int Add(CompanyInfo Info)
        {
            // The same array feeds both the count query and the insert. @ID is in the array but
            // the insert never references it.
            SqlParameter[] parameters = this.getParameters(Info);
            string strSql = "Select Count([ID]) From [NT_Company] Where [ComPanyName]=@ComPanyName And [Province]=@Province";
            int Exist = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, parameters));
            // -1 means the name already exists in this province, and no insert runs. Otherwise the
            // method returns the affected row count from ExecuteNonQuery.
            if (Exist > 0) return -1;

            strSql = "Insert Into [NT_Company]([ComPanyName],[Intro],[Tel],[Contact],[Address],[Province]) Values(@ComPanyName,@Intro,@Tel,@Contact,@Address,@Province)";
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters));
        }


        /// <summary>
        /// 修改企业信息
        /// </summary>
        /// <param name="Info">企业信息</param>
        /// <returns></returns>
        public int Edit(CompanyInfo Info)
        {
            SqlParameter[] parameters = this.getParameters(Info);
            // [ID]!=@ID leaves out the row being edited, so a company saved without changes does
            // not match itself. For example, editing ID 5 with name A and province 3, when only
            // row 5 holds that pair, gives a count of 0 and the update proceeds.
            string strSql = "Select Count([ID]) From [NT_Company] Where [ComPanyName]=@ComPanyName And [Province]=@Province And [ID]!=@ID";
            int Exist = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strSql, parameters));
            if (Exist > 0) return -1;

            // The result is the number of rows updated, which is 0 when no row has Info.ID.
            strSql = "Update [NT_Company] Set [ComPanyName]=@ComPanyName,[Intro]=@Intro,[Tel]=@Tel,[Contact]=@Contact,[Address]=@Address,[Province]=@Province Where [ID]=@ID";
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters));
        }


        /// <summary>
        /// 删除企业信息
        /// </summary>
        /// <param name="ID">企业ID</param>
        public void Del(int ID)
        {
            // A dedicated connection is opened so that both deletes run on one transaction.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            SqlTransaction tran = cn.BeginTransaction();
            try
            {
                string strSql = "Delete From [NT_Company] Where [ID]=" + ID;
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);

                // Ads are keyed by CompanyID. If either delete raises a SqlException, both are
                // rolled back together.
                strSql = "Delete From [NT_Ads] Where [CompanyID]=" + ID;
                DbHelper.ExecuteNonQuery(tran, CommandType.Text, strSql, null);
                tran.Commit();
            }
            catch (SqlException ex)
            {
                // Undoes whichever delete already ran, then passes the exception on to the caller.
                tran.Rollback();
                throw ex;
            }
            finally
            {
                // Runs on both success and failure, so the connection opened above is closed
                // either way.
                if (cn.State == ConnectionState.Open) cn.Close();
            }

        }


        /// <summary>
        /// 获取指定企业列表
        /// </summary>
        /// <param name="key">搜索关键字</param>
        public List<CompanyInfo> List(string key)
        {
            List<CompanyInfo> modelList = new List<CompanyInfo>();

            string strSql = "Select [ID],[ComPanyName],[Intro],[Tel],[Contact],[Address],[Province] From [NT_Company] Where [ComPanyName] Like @Key";
            SqlParameter keyParameter = new SqlParameter("@Key", SqlDbType.NVarChar);
            // The key is wrapped in % for a substring match. A null or empty key gives "%%", which
            // matches every non-null name.
            keyParameter.Value = "%" + key + "%";
            IDataReader dataReader = DbHelper.ExecuteReader(CommandType.Text, strSql, keyParameter);
            while (dataReader.Read())
            {
                CompanyInfo Info = new CompanyInfo();

                // ID and Province are converted without a DBNull check, so these columns must hold
                // values. DBNull.ToString() is an empty string, which Convert.ToInt32 rejects.
                Info.ID = Convert.ToInt32(dataReader["ID"].ToString());

                if (dataReader["ComPanyName"] != DBNull.Value) Info.ComPanyName = dataReader["ComPanyName"].ToString();
                if (dataReader["Intro"] != DBNull.Value) Info.Intro = dataReader["Intro"].ToString();
                if (dataReader["Tel"] != DBNull.Value) Info.Tel = dataReader["Tel"].ToString();
                if (dataReader["Contact"] != DBNull.Value) Info.Contact = dataReader["Contact"].ToString();
                if (dataReader["Address"] != DBNull.Value) Info.Address = dataReader["Address"].ToString();
                Info.Province = Convert.ToInt32(dataReader["Province"].ToString());

                modelList.Add(Info);

            }
            dataReader.Close();

            return modelList;
        }


        /// <summary>
        /// 获取指定企业
        /// </summary>
        /// <param name="ID">企业ID</param>
        /// <returns></returns>
        public CompanyInfo Info(int ID)
        {
            // When no row matches, the object is returned exactly as constructed rather than null.
            CompanyInfo Info = new CompanyInfo();

            string strSql = "Select [ID],[ComPanyName],[Intro],[Tel],[Contact],[Address],[Province] From [NT_Company] Where [ID]=" + ID;
            IDataReader dataReader = DbHelper.ExecuteReader(CommandType.Text, strSql);
            if (dataReader.Read())
            {
                Info.ID = Convert.ToInt32(dataReader["ID"].ToString());

                if (dataReader["ComPanyName"] != DBNull.Value) Info.ComPanyName = dataReader["ComPanyName"].ToString();
                if (dataReader["Intro"] != DBNull.Value) Info.Intro = dataReader["Intro"].ToString();
                if (dataReader["Tel"] != DBNull.Value) Info.Tel = dataReader["Tel"].ToString();
                if (dataReader["Contact"] != DBNull.Value) Info.Contact = dataReader["Contact"].ToString();
                if (dataReader["Address"] != DBNull.Value) Info.Address = dataReader["Address"].ToString();
                Info.Province = Convert.ToInt32(dataReader["Province"].ToString());
            }
            dataReader.Close();

            return Info;
        }


        #region 获取参数
        /// <summary>
        /// 获取参数数据
        /// </summary>
        /// <param name="Info">参数信息</param>
        /// <returns></returns>
        private SqlParameter[] getParameters(CompanyInfo Info)
        {
            // Values are assigned by array index below. A new parameter must go into the list and
            // into the index assignments at the same position.
            SqlParameter[] parameters =
            {
				new SqlParameter("@ID",SqlDbType.Int,4),
				new SqlParameter("@ComPanyName",SqlDbType.NVarChar,100),
				new SqlParameter("@Intro",SqlDbType.NText),
				new SqlParameter("@Tel",SqlDbType.NVarChar,50),
				new SqlParameter("@Contact",SqlDbType.NVarChar,50),
				new SqlParameter("@Address",SqlDbType.NVarChar,200),
				new SqlParameter("@Province",SqlDbType.Int,4)
			};
            // Every field is copied, including ID for Add, where only the count query and the
            // insert select the names they use.
            parameters[0].Value = Info.ID;
            parameters[1].Value = Info.ComPanyName;
            parameters[2].Value = Info.Intro;
            parameters[3].Value = Info.Tel;
            parameters[4].Value = Info.Contact;
            parameters[5].Value = Info.Address;
            parameters[6].Value = Info.Province;
            return parameters;
        }
        #endregion

    }
}

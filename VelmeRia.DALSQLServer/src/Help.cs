/*
 * Manages help entries in NT_Help, looked up by an SN code. getHelp returns the matching rows as a
 * DataTable, and DeleteHelp removes an entry by ID. UpdateAdd inserts or updates an entry only
 * when no other row already has its SN, running the check and the write on one connection it opens
 * itself. Both the check and the write in UpdateAdd take their values from getHelpParameters.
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
    public class Help : DbBase, IHelp
    {
        /// <summary>
        /// 根据SN取得帮助信息
        /// </summary>
        /// <returns></returns>
        public DataTable getHelp(string ID)
        {
            // Despite its name, @ID is compared to the SN column; the parameter's type is inferred
            // from the string value.
            SqlParameter parameterSN = new SqlParameter("@ID", ID);
            string sqlSN = "select ID,SN,Title,Content from NT_Help where SN=@ID";
            return DbHelper.ExecuteTable(CommandType.Text, sqlSN, parameterSN);
        }

        /// <summary>
        ///  添加修改帮助信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="flag"></param>
        public int UpdateAdd(helpInfo info, int flag)
        {
            // One connection is held for both the duplicate check and the write; no transaction
            // wraps them.
            using (SqlConnection conn = new SqlConnection(DBConfig.CnString))
            {
                conn.Open();
                try
                {
                    // The method returns 2 when another row has the same SN, and otherwise the
                    // count that DbHelper.ExecuteNonQuery returns for the insert or update.
                    int result = 2;//2表示有相同的内容
                    string sql = "";
                    SqlParameter[] parameters = getHelpParameters(info);
                    // flag 0 means add; any other value means edit the row with info.ID.
                    if (flag == 0)
                    {
                        //新增时判断是否有相同的内容
                        sql = "select ID from NT_Help where SN=@SN";
                        // The full parameter array is passed even though this query uses only @SN.
                        DataTable tb = DbHelper.ExecuteTable(conn, CommandType.Text, sql, parameters);
                        if (tb == null || tb.Rows.Count <= 0)
                        {
                            sql = "insert into NT_Help(SN,Title,Content) values(@SN,@Title,@Content)";
                            result = DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, parameters);
                        }
                        else
                        {
                            result = 2;
                        }
                    }
                    else
                    {
                        //修改时判断是否有相同的内容
                        sql = "select ID from NT_Help where SN=@SN and ID<>@ID";
                        // The check excludes the row being edited, so saving an entry with its own
                        // unchanged SN is allowed. For example, editing ID 7 with SN "A" passes
                        // unless a different ID already has "A".
                        DataTable tb = DbHelper.ExecuteTable(conn, CommandType.Text, sql, parameters);
                        if (tb == null || tb.Rows.Count <= 0)
                        {
                            sql = "update NT_Help set SN=@SN,Title=@Title,Content=@Content where ID=@ID";
                            result = DbHelper.ExecuteNonQuery(conn, CommandType.Text, sql, parameters);
                        }
                        else
                        {
                            result = 2;
                        }
                    }
                    return result;
                }
                catch (SqlException ex)
                {
                    throw ex;
                }
                finally
                {
                    if (conn.State == ConnectionState.Open)
                        conn.Close();
                }
            }
        }

        /// <summary>
        /// 删除帮助
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int DeleteHelp(int ID)
        {
            // Returns the count that DbHelper.ExecuteNonQuery reports for the delete.
            SqlParameter parameterSN = new SqlParameter("@ID", ID);
            string sqlSN = "delete from NT_Help where ID=@ID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sqlSN, parameterSN);
        }
        /// <summary>
        /// 设定输入数据
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        private SqlParameter[] getHelpParameters(helpInfo Info)
        {
            // The sizes set the length sent for each value: SN as NChar 20, Title as NVarChar 50
            // and Content as NVarChar 4000.
            SqlParameter[] parameters = new SqlParameter[4];
            parameters[0] = new SqlParameter("@ID", SqlDbType.Int, 4);
            parameters[0].Value = Info.ID;
            parameters[1] = new SqlParameter("@SN", SqlDbType.NChar, 20);
            parameters[1].Value = Info.SN;
            parameters[2] = new SqlParameter("@Title", SqlDbType.NVarChar, 50);
            parameters[2].Value = Info.Title;
            parameters[3] = new SqlParameter("@Content", SqlDbType.NVarChar, 4000);
            parameters[3].Value = Info.Content;
            return parameters;
        }
    }
}

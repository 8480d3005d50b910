/*
 * Reads and writes area introduction records, each an ID, an area name and intro text, in the
 * NT_CarClubAreaIntro table. Add and Edit build one parameter array with getParameters and first
 * count rows that already use the same area name. They write only when that count is zero, which
 * keeps area names unique, and return -1 on a clash. Del and Info put the integer ID straight into
 * the SQL text and pass no parameters. List and Info read through a data reader and close it
 * before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    public class CarClubAreaIntro : DbBase, ICarClubAreaIntro
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        public int Add(CarClubAreaIntroInfo Info)
        {
            SqlParameter[] parm = getParameters(Info);
            string sqlCmd = "Select Count([ID]) From [NT_CarClubAreaIntro] Where [AreaName]=@AreaName";
            // The same array goes to both queries even though this count only uses @AreaName and
            // the insert uses @AreaName and @Intro, so @ID goes along unused.
            int count = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sqlCmd, parm));
            if (count == 0)
            {
                sqlCmd = "Insert Into [NT_CarClubAreaIntro]([AreaName],[Intro]) Values(@AreaName,@Intro)";
                return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sqlCmd, parm));
            }
            else
            {
                // -1 tells the caller that the area name is taken and nothing was inserted.
                return -1;
            }
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        public int Edit(CarClubAreaIntroInfo Info)
        {
            SqlParameter[] parm = getParameters(Info);
            // Leaving out the record's own ID lets a record be saved under its current name:
            // editing ID 5 named "North" matches only row 5, so the count is 0 and the update
            // runs.
            string sqlCmd = "Select Count([ID]) From [NT_CarClubAreaIntro] Where [AreaName]=@AreaName And [ID]!=@ID";
            int count = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sqlCmd, parm));
            if (count == 0)
            {
                sqlCmd = "Update [NT_CarClubAreaIntro] Set [AreaName]=@AreaName,[Intro]=@Intro Where [ID]=@ID";
                return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, sqlCmd, parm));
            }
            else
            {
                // -1 means another record already uses the new name, so nothing was changed.
                return -1;
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Del(int ID)
        {
            // ID is an int, so the concatenated text is always a plain number.
            string strCmd = "Delete From [NT_CarClubAreaIntro] Where [ID]=" + ID;
            return Convert.ToInt32(DbHelper.ExecuteNonQuery(CommandType.Text, strCmd, null));
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public List<CarClubAreaIntroInfo> List()
        {
            List<CarClubAreaIntroInfo> list = new List<CarClubAreaIntroInfo>();
            string sqlCmd = "Select [ID],[AreaName],[Intro] From [NT_CarClubAreaIntro]";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sqlCmd, null);
            while (dr.Read())
            {
                CarClubAreaIntroInfo ins = new CarClubAreaIntroInfo();
                // The ID goes through ToString before conversion, so this step depends on ID never
                // being null, since Convert.ToInt32 of an empty string throws.
                ins.ID = Convert.ToInt32(dr["ID"].ToString());
                // A null column leaves the property at its default value.
                if (dr["AreaName"] != DBNull.Value) ins.AreaName = dr["AreaName"].ToString();
                if (dr["Intro"] != DBNull.Value) ins.Intro = dr["Intro"].ToString();
                list.Add(ins);
            }
            dr.Close();
            return list;
        }
        /// <summary>
        /// 单项详细
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public CarClubAreaIntroInfo Info(int ID)
        {
            CarClubAreaIntroInfo Ins = new CarClubAreaIntroInfo();
            string sqlCmd = "Select [ID],[AreaName],[Intro] From [NT_CarClubAreaIntro] Where [ID]=" + ID;
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sqlCmd, null);
            // When no row matches, the new object is returned with its default values rather than
            // null.
            if (dr.Read())
            {
                Ins.ID = Convert.ToInt32(dr["ID"].ToString());
                if (dr["AreaName"] != DBNull.Value) Ins.AreaName = dr["AreaName"].ToString();
                if (dr["Intro"] != DBNull.Value) Ins.Intro = dr["Intro"].ToString();
            }
            dr.Close();
            return Ins;
        }

        /// <summary>
        /// 参数
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        private SqlParameter[] getParameters(CarClubAreaIntroInfo Info)
        {
            // The indexes below depend on this order, while the SQL matches parameters by name.
            SqlParameter[] prams = new SqlParameter[] { 
            new SqlParameter("@ID", SqlDbType.Int,4), 
            new SqlParameter("@AreaName",SqlDbType.NVarChar,100),
            new SqlParameter("@Intro", SqlDbType.NText),            
            };

            prams[0].Value = Info.ID;
            prams[1].Value = Info.AreaName;
            prams[2].Value = Info.Intro;
            return prams;
        }
    }
}

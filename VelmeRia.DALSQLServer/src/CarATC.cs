/*
 * Stores and queries trips in NT_CarATC through DbHelper. Add and Update send the same 18
 * parameters from getParameters. Both GetInfo overloads and both list methods use one fixed
 * 18-column select list and copy columns by ordinal, so changing that list means changing every
 * mapping block. The GetInfo overloads return null when nothing matches. Delete removes a trip
 * together with its rows in NT_CarATCCal and NT_CarATCComment inside one transaction on a
 * connection it opens itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using VelmeRia.Config;
using VelmeRia.Model;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    public class CarATC: DbBase,ICarATC
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="atcinfo"></param>
        /// <returns></returns>
        public int Add(CarATCInfo atcinfo)
        {
            // @HID is in the array but not in the insert, so Info.HID is not written; every other
            // field, including CreatTime and isRec, is taken from the entity as given.
            SqlParameter[] parameters = getParameters(atcinfo);
            string sql = @"insert into NT_CarATC(HName,StartTime,EndTime,GoTime,HDesc,HAppeal,isLock,isCheck,CreatTime,CarType,PrPrice,UserID,isRec,HADDress,AssembleTime,CID,Line) values(@HName,@StartTime,@EndTime,@GoTime,@HDesc,@HAppeal,@isLock,@isCheck,@CreatTime,@CarType,@PrPrice,@UserID,@isRec,@HADDress,@AssembleTime,@CID,@Line)";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }
        /// <summary>
        /// 根据ID取得行程
        /// </summary>
        /// <param name="hid"></param>
        /// <returns></returns>
        public CarATCInfo GetInfo(int hid)
        {
            CarATCInfo info = new CarATCInfo();
            SqlParameter parameter = new SqlParameter("@HID", SqlDbType.Int, 4);
            parameter.Value = hid;
            string sql = "select HID,HName,StartTime,EndTime,GoTime,HDesc,HAppeal,isLock,isCheck,CreatTime,CarType,PrPrice,UserID,isRec,HADDress,AssembleTime,CID,Line from NT_CarATC where HID=@HID";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, parameter);
            // Only the first row is read.
            if (dr.Read())
            {
                // Ordinals follow the select list, from 0 for HID to 17 for Line. HName, the five
                // DateTime columns, isLock, isCheck, PrPrice, UserID, isRec and CID are read with
                // no DBNull check, while HDesc, HAppeal, CarType, HADDress and Line become null
                // for DBNull.
                info.HID = dr.GetInt32(0);
                info.HName = dr.GetString(1);
                info.StartTime = dr.GetDateTime(2);
                info.EndTime = dr.GetDateTime(3);
                info.GoTime = dr.GetDateTime(4);
                info.HDesc = dr.IsDBNull(5) ? null : dr.GetString(5);
                info.HAppeal = dr.IsDBNull(6) ? null : dr.GetString(6);
                // isLock is stored as an int and cast to EnumIsLock here; getParameters casts it
                // back to int for writes.
                info.isLock = (EnumIsLock)dr.GetInt32(7);
                info.isCheck =dr.GetInt32(8);
                info.CreatTime = dr.GetDateTime(9);
                info.CarType = dr.IsDBNull(10) ? null : dr.GetString(10);
                info.PrPrice = dr.GetString(11);
                // UserID is a string here, matching the NVarChar 200 parameter in getParameters.
                info.UserID = dr.GetString(12);
                info.isRec = dr.GetInt32(13);
                info.HADDress = dr.IsDBNull(14) ? null : dr.GetString(14);
                info.AssembleTime = dr.GetDateTime(15);
                info.CID = dr.GetInt32(16);
                info.Line = dr.IsDBNull(17) ? null : dr.GetString(17);
            }
            else
            {
                // When no row matches, the method returns null, so callers must check before use.
                info = null;
            }
            dr.Close();
            return info;
        }
        /// <summary>
        /// 私家路线名称，按名称取得详细信息
        /// </summary>
        /// <param name="name">线路名称</param>
        /// <returns>详细信息</returns>
        public CarATCInfo GetInfo(string name)
        {
            CarATCInfo info = new CarATCInfo();
            SqlParameter parameter = new SqlParameter("@HName", SqlDbType.NVarChar, 100);
            parameter.Value = name;
            string sql = "select HID,HName,StartTime,EndTime,GoTime,HDesc,HAppeal,isLock,isCheck,CreatTime,CarType,PrPrice,UserID,isRec,HADDress,AssembleTime,CID,Line from NT_CarATC where HName=@HName";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, parameter);
            // If several trips share the name, only the first row returned is used; the query has
            // no ORDER BY, so which of them that is isn't fixed.
            if (dr.Read())
            {
                info.HID = dr.GetInt32(0);
                info.HName = dr.GetString(1);
                info.StartTime = dr.GetDateTime(2);
                info.EndTime = dr.GetDateTime(3);
                info.GoTime = dr.GetDateTime(4);
                info.HDesc = dr.IsDBNull(5) ? null : dr.GetString(5);
                info.HAppeal = dr.IsDBNull(6) ? null : dr.GetString(6);
                info.isLock = (EnumIsLock)dr.GetInt32(7);
                info.isCheck = dr.GetInt32(8);
                info.CreatTime = dr.GetDateTime(9);
                info.CarType = dr.IsDBNull(10) ? null : dr.GetString(10);
                info.PrPrice = dr.GetString(11);
                info.UserID = dr.GetString(12);
                info.isRec = dr.GetInt32(13);
                info.HADDress = dr.IsDBNull(14) ? null : dr.GetString(14);
                info.AssembleTime = dr.GetDateTime(15);
                info.CID = dr.GetInt32(16);
                info.Line = dr.IsDBNull(17) ? null : dr.GetString(17);
            }
            else
            {
                info = null;
            }
            dr.Close();
            return info;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="hid"></param>
        /// <returns></returns>
        public int Delete(int hid)
        {
            // A dedicated connection is opened so the three deletes can share one SqlTransaction.
            using(SqlConnection conn=new SqlConnection(DBConfig.CnString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    SqlParameter parameter = new SqlParameter("@HID", SqlDbType.Int, 4);
                    parameter.Value = hid;
                    string sql = "delete from NT_CarATC where HID=@HID";
                    // The method returns the count from the main table only; the counts from the
                    // two dependent deletes are discarded.
                    int result = DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, parameter);
                    sql = "delete from NT_CarATCCal where HID=@HID";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, parameter);
                    // Comments link through ATCID rather than HID, but take the same value.
                    sql = "delete from NT_CarATCComment where ATCID=@HID";
                    DbHelper.ExecuteNonQuery(tran, CommandType.Text, sql, parameter);
                    // Commit runs only after all three statements succeed; a SqlException in any
                    // of them rolls all three back and is rethrown.
                    tran.Commit();
                    return result;
                }
                catch (SqlException ex)
                {
                    tran.Rollback();
                    throw ex;
                }
                finally
                {
                    // The connection is closed on both the success and the failure path before
                    // using disposes it.
                    if (conn.State == ConnectionState.Open)
                        conn.Close();
                }
            }
        }
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="atcinfo"></param>
        /// <returns></returns>
        public int Update(CarATCInfo atcinfo)
        {
            SqlParameter[] parameters = getParameters(atcinfo);
            // Every column is overwritten from the entity, including CreatTime, UserID and isRec.
            // A caller changing one field must therefore start from the current values, for
            // instance those returned by GetInfo.
            string sql = "update NT_CarATC set HName=@HName,StartTime=@StartTime,EndTime=@EndTime,GoTime=@GoTime,HDesc=@HDesc,HAppeal=@HAppeal,isLock=@isLock,isCheck=@isCheck," +
                                                "CreatTime=@CreatTime,CarType=@CarType,PrPrice=@PrPrice,UserID=@UserID,isRec=@isRec,HADDress=@HADDress,AssembleTime=@AssembleTime,CID=@CID,Line=@Line where HID=@HID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }
        /// <summary>
        /// 统计行程数
        /// </summary>
        /// <param name="CID">简介分类</param>
        /// <returns>行程统计数</returns>
        public int Count(int CID)
        {
            SqlParameter parameter = new SqlParameter("@CID", SqlDbType.Int, 4);
            parameter.Value = CID;
            string sql = "Select Count([HID]) From NT_CarATC Where CID=@CID";
            // COUNT always yields one row, so a category with no trips gives 0.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, sql, parameter));
        }
        /// <summary>
        /// 推荐
        /// </summary>
        /// <param name="hid"></param>
        /// <returns></returns>
        public int Recommend(int hid)
        {
            SqlParameter parameter = new SqlParameter("@HID", SqlDbType.Int, 4);
            parameter.Value = hid;
            // Only sets the flag to 1; nothing in this class clears it again.
            string sql = "update NT_CarATC set isRec=1 where hid=@HID";
            return DbHelper.ExecuteNonQuery(CommandType.Text, sql, parameter);
        }
        /// <summary>
        /// 根据线路相关景点取得相关线路
        /// </summary>
        /// <param name="scenic"></param>
        /// <returns></returns>
        public List<CarATCInfo> RelatedScenicATC(params string[] scenic)
        {
            // Results for each term are appended in turn, so a trip whose Line contains two of the
            // terms appears twice in the list.
            List<CarATCInfo> list = new List<CarATCInfo>();
            // Calling with no arguments gives an empty array and so an empty list.
            for (int i = 0; i < scenic.Length; i++)
            {
                // Empty strings are skipped; a null entry is not, and the concatenation below
                // turns it into "%%", which matches every non-null Line.
                if (scenic[i] == "") 
                    continue;
                SqlParameter parameter = new SqlParameter("@scenic", SqlDbType.NVarChar);
                // Wrapping the term in % lets it appear anywhere in Line; for example "Lake"
                // matches "Hill-Lake-Town".
                parameter.Value = "%"+scenic[i]+"%";
                // EndTime >= getdate() uses the database server's clock, so trips that have
                // already ended are left out.
                string sql ="select HID,HName,StartTime,EndTime,GoTime,HDesc,HAppeal,isLock,isCheck,CreatTime,CarType,PrPrice,UserID,isRec,HADDress,AssembleTime,CID,Line from NT_CarATC where Line like @scenic and EndTime>=getdate()";
                IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, parameter);
                while (dr.Read())
                {
                    CarATCInfo info = new CarATCInfo();
                    info.HID = dr.GetInt32(0);
                    info.HName = dr.GetString(1);
                    info.StartTime = dr.GetDateTime(2);
                    info.EndTime = dr.GetDateTime(3);
                    info.GoTime = dr.GetDateTime(4);
                    info.HDesc = dr.IsDBNull(5) ? null : dr.GetString(5);
                    info.HAppeal = dr.IsDBNull(6) ? null : dr.GetString(6);
                    info.isLock = (EnumIsLock)dr.GetInt32(7);
                    info.isCheck = dr.GetInt32(8);
                    info.CreatTime = dr.GetDateTime(9);
                    info.CarType = dr.IsDBNull(10) ? null : dr.GetString(10);
                    info.PrPrice = dr.GetString(11);
                    info.UserID = dr.GetString(12);
                    info.isRec = dr.GetInt32(13);
                    info.HADDress = dr.IsDBNull(14) ? null : dr.GetString(14);
                    info.AssembleTime = dr.GetDateTime(15);
                    info.CID = dr.GetInt32(16);
                    info.Line = dr.IsDBNull(17) ? null : dr.GetString(17);
                    list.Add(info);
                }
                // Each term's reader is disposed before the next loop pass opens another.
                dr.Dispose();
            }
            return list;
        }
        /// <summary>
        /// 根据数据量，取得最新的行程
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public List<CarATCInfo> NewAtc(int num)
        {
            List<CarATCInfo> list = new List<CarATCInfo>();
            string Counterpart = string.Empty;
            // num 0 means no limit. For num 5 the text becomes "select  top 5  HID,...", while for
            // 0 it is "select   HID,..." and every row comes back.
            if (num != 0)
                Counterpart = " top " + num + " ";
            // "Newest" is judged by descending HID, not by CreatTime.
            string sql = "select " + Counterpart + " HID,HName,StartTime,EndTime,GoTime,HDesc,HAppeal,isLock,isCheck,CreatTime,CarType,PrPrice,UserID,isRec,HADDress,AssembleTime,CID,Line from NT_CarATC order by HID desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, sql, null);
            while (dr.Read())
            {
                CarATCInfo info = new CarATCInfo();
                info.HID = dr.GetInt32(0);
                info.HName = dr.GetString(1);
                info.StartTime = dr.GetDateTime(2);
                info.EndTime = dr.GetDateTime(3);
                info.GoTime = dr.GetDateTime(4);
                info.HDesc = dr.IsDBNull(5) ? null : dr.GetString(5); //支持空的Null
                info.HAppeal = dr.IsDBNull(6) ? null : dr.GetString(6);
                info.isLock = (EnumIsLock)dr.GetInt32(7);
                info.isCheck = dr.GetInt32(8);
                info.CreatTime = dr.GetDateTime(9);
                info.CarType = dr.IsDBNull(10) ? null : dr.GetString(10);
                info.PrPrice = dr.GetString(11);
                info.UserID = dr.GetString(12);
                info.isRec = dr.GetInt32(13);
                info.HADDress = dr.IsDBNull(14) ? null : dr.GetString(14);
                info.AssembleTime = dr.GetDateTime(15);
                info.CID = dr.GetInt32(16);
                info.Line = dr.IsDBNull(17)?null:dr.GetString(17);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 设定输入数据
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        private SqlParameter[] getParameters(CarATCInfo Info)
        {
            // Add and Update both use this array, and each name must match a placeholder in those
            // statements; the sizes set the length sent for each value, for example 20 characters
            // for PrPrice.
            SqlParameter[] parameters = new SqlParameter[18];
            parameters[0] = new SqlParameter("@HID", SqlDbType.Int, 4);
            parameters[0].Value = Info.HID;
            parameters[1] = new SqlParameter("@HName", SqlDbType.NVarChar, 100);
            parameters[1].Value = Info.HName;
            parameters[2] = new SqlParameter("@StartTime", SqlDbType.DateTime, 8);
            parameters[2].Value = Info.StartTime;
            parameters[3] = new SqlParameter("@EndTime", SqlDbType.DateTime, 8);
            parameters[3].Value = Info.EndTime;
            parameters[4] = new SqlParameter("@GoTime", SqlDbType.DateTime, 8);
            parameters[4].Value = Info.GoTime;
            parameters[5] = new SqlParameter("@HDesc", SqlDbType.NVarChar, 2000);
            parameters[5].Value = Info.HDesc;
            parameters[6] = new SqlParameter("@HAppeal", SqlDbType.NVarChar, 1000);
            parameters[6].Value = Info.HAppeal;
            parameters[7] = new SqlParameter("@isLock", SqlDbType.Int, 4);
            // The enum is cast to int to match how the readers cast the column back to EnumIsLock.
            parameters[7].Value = (int)Info.isLock;
            parameters[8] = new SqlParameter("@isCheck", SqlDbType.Int, 4);
            parameters[8].Value = Info.isCheck;
            parameters[9] = new SqlParameter("@CreatTime", SqlDbType.DateTime, 8);
            parameters[9].Value = Info.CreatTime;
            parameters[10] = new SqlParameter("@CarType", SqlDbType.NVarChar, 100);
            parameters[10].Value = Info.CarType;
            parameters[11] = new SqlParameter("@PrPrice", SqlDbType.NVarChar, 20);
            parameters[11].Value = Info.PrPrice;
            parameters[12] = new SqlParameter("@UserID", SqlDbType.NVarChar,200 );
            parameters[12].Value = Info.UserID;
            parameters[13] = new SqlParameter("@isRec", SqlDbType.Int,4 );
            parameters[13].Value = Info.isRec;
            parameters[14] = new SqlParameter("@HADDress", SqlDbType.NVarChar,100 );
            parameters[14].Value = Info.HADDress;
            parameters[15] = new SqlParameter("@AssembleTime", SqlDbType.DateTime, 8 );
            parameters[15].Value = Info.AssembleTime;
            parameters[16] = new SqlParameter("@CID", SqlDbType.Int, 4 );
            parameters[16].Value = Info.CID;
            parameters[17] = new SqlParameter("@Line", SqlDbType.NVarChar, 1000);
            parameters[17].Value = Info.Line;
            return parameters;
        }

    }
}

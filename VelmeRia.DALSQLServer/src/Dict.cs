/*
 * Reads area dictionary rows from NT_Dict_Area through DbHelper and maps them to DictAreaInfo
 * objects. GetArea and GetAreaName are explicit IDict implementations, so they can only be called
 * through an IDict reference; CityList, Info and GetAreaID are public on the class. Each
 * reader-based method closes its reader before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using System.Data;
using VelmeRia.Model;
using System.Data.SqlClient;

namespace VelmeRia.DALSQLServer
{
  public  class Dict:DbBase,IDict
    {

        /// <summary>
        /// Returns every unlocked area whatever its parent, in the order the database yields the
        /// rows, with no sorting.
        /// </summary>
        List<DictAreaInfo> IDict.GetArea()
        {
            List<DictAreaInfo> list = new List<DictAreaInfo>();
            string strSql = "select ID,ParentID,Name from NT_Dict_Area where IsLock=0";
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql);
            while (reader.Read())
            {
                // Ordinals follow the select list: 0 is ID, 1 is ParentID and 2 is Name. GetString
                // throws if Name is NULL.
                DictAreaInfo area = new DictAreaInfo(reader.GetInt32(0), reader.GetInt32(1), reader.GetString(2));
                list.Add(area);
            }
            reader.Close();
            return list;
        }
        public  List<DictAreaInfo> CityList(int ParertID)
        {
            List<DictAreaInfo> list = new List<DictAreaInfo>();
            // Only unlocked direct children of ParertID are returned. For example, ParertID 5
            // yields the rows whose ParentID is 5.
            string strSql = "select ID,ParentID,Name from NT_Dict_Area where IsLock=0 And ParentID="+ParertID;
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql);
            while (reader.Read())
            {
                DictAreaInfo area = new DictAreaInfo(reader.GetInt32(0),reader.GetInt32(1), reader.GetString(2));
                list.Add(area);
            }
            reader.Close();
            return list;
        }

        public DictAreaInfo Info(int ID)
        {
            // If no row has this ID, these defaults are returned unchanged, so callers see ID 0
            // with an empty name.
            DictAreaInfo info = new DictAreaInfo(0,0, "");
            string strSql = "select ID,ParentID,Name,IsLock from NT_Dict_Area where ID="+ID;
            IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql);
            // If more than one row matched, the last row read would overwrite the earlier values.
            while (reader.Read())
            {
                info.ID = Convert.ToInt32(reader["ID"].ToString());
                info.ParentID = Convert.ToInt32(reader["ParentID"].ToString());
                if (reader["Name"] != DBNull.Value)
                    info.Name = reader["Name"].ToString();
                // A bit column is read as a bool, and its "True"/"False" text is parsed back by
                // Convert.ToBoolean.
                info.IsLock = Convert.ToBoolean(reader["IsLock"].ToString());
            }
            reader.Close();
            return info;
        }

        string IDict.GetAreaName(int areaId)
        {
            string strSql = "select Name from NT_Dict_Area where ID="+areaId;
            // Convert.ToString gives an empty string both when no row matches (null) and when Name
            // is DBNull.
            return Convert.ToString(DbHelper.ExecuteScalar(CommandType.Text, strSql));
        }

      /// <summary>
      /// 通过地区名字获取地区ID
      /// </summary>
      /// <param name="areaname"></param>
      /// <returns></returns>
        public int GetAreaID(string areaname)
        {
            SqlParameter sp=new SqlParameter("areaname",SqlDbType.NVarChar);
            sp.Value = areaname;
            string strSql = "select ID from NT_Dict_area where [name]=@areaname";
            IDataReader reader =DbHelper.ExecuteReader(CommandType.Text, strSql,sp);
            // Only the first matching row is used, and 0 is returned when the name matches
            // nothing. The reader is closed on both branches before returning.
            if (reader.Read())
            {
                int areaId = Convert.ToInt32(reader[0]);
                reader.Close();
                return areaId;
            }
            else
            {
                reader.Close();
                return 0;
            }
        }
    }
}

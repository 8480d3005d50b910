/*
 * Stores and reads trip rows in NT_CarATCCal through DbHelper, and creates an album for each new
 * trip. Add opens its own connection and transaction, looks up the club's group and user, inserts
 * an album, takes its identity as the trip's AlbumID, then inserts the trip and commits. The
 * GetInfo overloads and InfoList map the same twelve-column select into CarATCCalInfo by column
 * position, so the select lists and reader indexes must stay aligned. getParameters builds one
 * parameter set shared by Add and Update. Count and InfoList filter on HID, and GetCalBlog gathers
 * the logIDS text of the newest trips.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.Model;
using System.Collections.Generic;
using VelmeRia.Config;
using System.Text;
using VelmeRia.Common;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// Club trip records; each new record gets its own album, created in the same transaction.
    /// </summary>
    public class CarATCCal : DbBase, ICarATCCal
    {
        /// <summary>
        /// Creates an album for the club's owner and group, then inserts the trip row holding the
        /// new AlbumID. Returns rows inserted (1).
        /// </summary>
        public int Add(CarATCCalInfo caratccalinfo)
        {
            // Add owns this connection, and the finally block closes it whether the commit
            // succeeds or an exception escapes.
            SqlConnection cn = new SqlConnection(DBConfig.CnString);
            cn.Open();
            // The album insert and the trip insert both run on this transaction, so a failure in
            // the trip insert also undoes the album row.
            SqlTransaction sqlTran = cn.BeginTransaction();

            try
            {
                int groupID = 0, userID = 0;
                // CID is an int, so the concatenated text always holds a number; for example, CID
                // 7 gives "where ID=7".
                string strsql = "select GroupID,UserID from NT_CarClub where ID=" + caratccalinfo.CID;
                // This reader runs on its own connection, outside sqlTran, so the club lookup does
                // not see or hold the transaction's locks.
                IDataReader reader = DbHelper.ExecuteReader(DBConfig.CnString, CommandType.Text, strsql, null);
                // When no club matches CID, the album is created with UserID 0 and GroupID 0.
                if (reader.Read())
                {
                    // Columns are read by position in the select: 0 is GroupID and 1 is UserID.
                    groupID = reader.GetInt32(0);
                    userID = reader.GetInt32(1);
                }
                //创建相册  
                SqlParameter[] parms2 = new SqlParameter[]{
                    new SqlParameter("@UserID",SqlDbType.Int,4),
                    new SqlParameter("@Title",SqlDbType.NVarChar,50),
                    new SqlParameter("@Description",SqlDbType.NVarChar,255),
                    new SqlParameter("@ImagesCount",SqlDbType.Int,4),
                    new SqlParameter("@CreateTime",SqlDbType.DateTime,8),
                    new SqlParameter("@Privacy",SqlDbType.Int,4),
                    new SqlParameter("@GroupID",SqlDbType.Int,4)		
                };
                parms2[0].Value = userID;
                parms2[1].Value = caratccalinfo.CName;
                parms2[2].Value = caratccalinfo.CDesc;
                // A new album starts with an image count of zero.
                parms2[3].Value = 0;
                // CreateTime takes the web server's local clock, not the database clock.
                parms2[4].Value = DateTime.Now;
                // Privacy 0 is the value set for every trip album.
                parms2[5].Value = 0;
                parms2[6].Value = groupID;
                strsql = "Insert Into [NT_Album]([UserID],[Title],[Description],[ImagesCount],[CreateTime],[Privacy],[GroupID])" +
                                " Values(@UserID,@Title,@Description,@ImagesCount,@CreateTime,@Privacy,@GroupID);" +
                                "Select @@IDENTITY";
                // The batch ends with Select @@IDENTITY, so ExecuteScalar returns the new album's
                // identity as a decimal, and Convert.ToInt32 narrows it to int.
                int aid = Convert.ToInt32(DbHelper.ExecuteScalar(sqlTran, CommandType.Text, strsql, parms2));
                // The trip insert below binds AlbumID from this field, so it must be set before
                // getParameters runs.
                caratccalinfo.AlbumID = aid;
                //end 创建相册
                SqlParameter[] parms = getParameters(caratccalinfo);
                strsql = "insert into NT_CarATCCal(CName,CDesc,CSleep,Cfood,CTr,CTrs,LogIDS,AlbumID,MapParam,HID,CID) values" +
                            "(@CName,@CDesc,@CSleep,@Cfood,@CTr,@CTrs,@LogIDS,@AlbumID,@MapParam,@HID,@CID)";
                // ret is the trip insert's affected-row count, which is 1 when the row is written.
                int ret = DbHelper.ExecuteNonQuery(sqlTran, CommandType.Text, strsql, parms);
                // The club-lookup reader is closed here on the success path, after both inserts
                // have run.
                reader.Close();
                // Commit comes only after both inserts succeed, so the album and the trip become
                // visible together.
                sqlTran.Commit();
                return ret;
            }
            catch (SqlException E)
            {
                // A SqlException from either insert rolls back both rows before it is rethrown to
                // the caller.
                sqlTran.Rollback();
                throw E;
            }
            finally
            {
                if (cn.State == ConnectionState.Open) cn.Close();
            }
        }

        /// <summary>
        /// Returns null when no row matches. GetString throws on NULL columns, so every text column
        /// must hold a value.
        /// </summary>
        public CarATCCalInfo GetInfo(int ID)
        {
            // The object is created first and replaced with null when no row is read.
            CarATCCalInfo info = new CarATCCalInfo();
            SqlParameter parms = new SqlParameter("@ID", SqlDbType.Int, 4);
            parms.Value = ID;
            string strsql = "select ID,CName,CDesc,CSleep,Cfood,CTr,CTrs,LogIDS,AlbumID,MapParam,HID,CID from NT_CarATCCal where ID=@ID";
            // The using statement has no braces, so it covers the whole if/else, and the reader is
            // disposed after mapping.
            using (IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, strsql, parms))
            if (dr.Read())
            {
                // Reader indexes 0 to 11 follow the column order of the select above.
                info.ID = dr.GetInt32(0);
                info.CName = dr.GetString(1);
                info.CDesc = dr.GetString(2);
                info.CSleep = dr.GetString(3);
                info.Cfood = dr.GetString(4);
                info.CTr = dr.GetString(5);
                info.CTrs = dr.GetString(6);
                info.LogIDS = dr.GetString(7);
                info.AlbumID = dr.GetInt32(8);
                info.MapParam = dr.GetString(9);
                info.HID = dr.GetInt32(10);
                info.CID = dr.GetInt32(11);
            }
            else
                info = null;
            return info;
        }

        /// <summary>
        /// Returns only the first row when several trips share the name; null when none matches.
        /// </summary>
        public CarATCCalInfo GetInfo(string CName)
        {
            CarATCCalInfo Info = new CarATCCalInfo();
            // CName is matched with =, so the comparison follows the column's collation.
            SqlParameter parms = new SqlParameter("@CName", SqlDbType.NVarChar,200);
            parms.Value = CName;
            string strsql = "select ID,CName,CDesc,CSleep,Cfood,CTr,CTrs,LogIDS,AlbumID,MapParam,HID,CID from NT_CarATCCal where CName=@CName";
            // As in GetInfo(int), the using covers the if/else, and the reader is disposed after
            // at most one row is mapped.
            using (IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strsql, parms))
            if (reader.Read())
            {
                Info.ID = reader.GetInt32(0);
                Info.CName = reader.GetString(1);
                Info.CDesc = reader.GetString(2);
                Info.CSleep = reader.GetString(3);
                Info.Cfood = reader.GetString(4);
                Info.CTr = reader.GetString(5);
                Info.CTrs = reader.GetString(6);
                Info.LogIDS = reader.GetString(7);
                Info.AlbumID = reader.GetInt32(8);
                Info.MapParam = reader.GetString(9);
                Info.HID = reader.GetInt32(10);
                Info.CID = reader.GetInt32(11);
            }
            else
                Info = null;
            return Info;
        }

        /// <summary>
        /// Any negative Num is replaced with 5; Num 0 gives "Top 0" and an empty table.
        /// </summary>
        public DataTable AlbumList(int CID, int Num)
        {
            if (Num < 0) Num = 5;
            // For example, CID 7 and Num 3 give "Select Top 3 AlbumID From NT_CarATCCal Where
            // CID=7 Order By ID Desc", which returns the album IDs of that club's three newest
            // trips.
            string cmdText = "Select Top " + Num + " AlbumID From NT_CarATCCal Where CID=" + CID + " Order By ID Desc";
            return DbHelper.ExecuteTable(CommandType.Text, cmdText, null);
        }


        public int Delete(int ID)
        {
            SqlParameter parms = new SqlParameter("@ID", SqlDbType.Int, 4);
            parms.Value = ID;
            string strSql = "delete from NT_CarATCCal where ID=@ID";
            // Returns the number of rows deleted, 0 when no trip has the ID. The statement touches
            // only NT_CarATCCal, so the trip's album row stays.
            int ret = DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parms);
            return ret;
        }

        public int Update(CarATCCalInfo atccalinfo)
        {
            // getParameters supplies @ID for the WHERE clause, so Info.ID must name an existing
            // row. Every column, AlbumID included, is overwritten from the info object.
            SqlParameter[] parms = getParameters(atccalinfo);
            string strSql = "update NT_CarATCCal set CName=@CName,CDesc=@CDesc,CSleep=@CSleep,Cfood=@Cfood,CTr=@CTr,CTrs=@CTrs,LogIDS=@LogIDS,AlbumID=@AlbumID,MapParam=@MapParam,HID=@HID,CID=@CID where ID=@ID";
            // Returns 0 when no row has that ID.
            int ret = DbHelper.ExecuteNonQuery(CommandType.Text, strSql, parms);
            return ret;
        }

        /// <summary>
        /// Counts trips whose HID matches, using the same filter as InfoList.
        /// </summary>
        public int Count(int Hid)
        {
            SqlParameter parms = new SqlParameter("@HID", SqlDbType.Int, 4);
            parms.Value = Hid;
            string strsql = "select count(*) from NT_CarATCCal where HID=@HID";
            // count(*) always returns a number, so this yields 0 when no trip has the HID.
            return Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, strsql, parms));
        }
        /// <summary>
        /// Returns an empty list when no trip matches Hid.
        /// </summary>
        public List<CarATCCalInfo> InfoList(int Hid)
        {
            List<CarATCCalInfo> List = new List<CarATCCalInfo>();
            SqlParameter parms = new SqlParameter("@HID", SqlDbType.Int, 4);
            parms.Value = Hid;
            string strsql = "select ID,CName,CDesc,CSleep,Cfood,CTr,CTrs,LogIDS,AlbumID,MapParam,HID,CID from NT_CarATCCal where HID=@HID";
            // The using covers the whole while loop, so the reader is disposed once every row has
            // been read.
            using (IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strsql, parms))
            while (reader.Read())
            {
                // A new object is made for each row, so the list entries share no state.
                CarATCCalInfo Info = new CarATCCalInfo();
                Info.ID = reader.GetInt32(0);
                Info.CName = reader.GetString(1);
                Info.CDesc = reader.GetString(2);
                Info.CSleep = reader.GetString(3);
                Info.Cfood = reader.GetString(4);
                Info.CTr = reader.GetString(5);
                Info.CTrs = reader.GetString(6);
                Info.LogIDS = reader.GetString(7);
                Info.AlbumID = reader.GetInt32(8);
                Info.MapParam = reader.GetString(9);
                Info.HID = reader.GetInt32(10);
                Info.CID = reader.GetInt32(11);
                List.Add(Info);
            }
            return List;
        }

        /// <summary>
        /// 获取车记日志ids
        /// </summary>
        /// <param name="num">大于0时表示获取ids的数量，0则全部获取</param>
        public string GetCalBlog(int num)
        {
            StringBuilder sb = new StringBuilder();
            string num_copy = "";
            // num 0 leaves out TOP and reads every row. For example, num 10 gives "select  top 10
            // logIDS from NT_CarATCCal order by id desc".
            if (num != 0)
            {
                // Any non-zero num, negative included, is written into a TOP clause.
                num_copy = " top " + num + " ";
            }
            string strSql = "select " + num_copy + " logIDS from NT_CarATCCal order by id desc";
            using (IDataReader reader = DbHelper.ExecuteReader(CommandType.Text, strSql, null))
            while (reader.Read())
            {
                // Rows whose logIDS is NULL are skipped, because GetString would throw on them.
                if (!reader.IsDBNull(0))
                {
                    // Values are appended newest first and back to back, with no separator added
                    // here.
                    sb.Append(reader.GetString(0));
                }
            }

            string strs = sb.ToString();
            if (!string.IsNullOrEmpty(strs))
            {
                // Input.FixCommaStr is applied only to a non-empty result; an empty string is
                // returned unchanged.
                strs = Input.FixCommaStr(strs);
            }
            return strs;

        }

        /// <summary>
        /// Builds the twelve parameters used by Add and Update; SqlClient binds them by name, so
        /// only the index-based value assignments below depend on the array order.
        /// </summary>
        private SqlParameter[] getParameters(CarATCCalInfo Info)
        {
            SqlParameter[] parms = new SqlParameter[]
                {
                        new SqlParameter("@ID", SqlDbType.Int, 4),
                        new SqlParameter("@CName", SqlDbType.NVarChar,200),
                        new SqlParameter("@CDesc", SqlDbType.NVarChar,200),
                        new SqlParameter("@CSleep", SqlDbType.NVarChar,200),
                        new SqlParameter("@Cfood", SqlDbType.NVarChar,200),
                        new SqlParameter("@CTr", SqlDbType.NVarChar,200),
                        new SqlParameter("@CTrs", SqlDbType.NVarChar,200),
                        new SqlParameter("@LogIDS", SqlDbType.NVarChar,1000),
                        new SqlParameter("@AlbumID", SqlDbType.NVarChar,1000),
                        new SqlParameter("@MapParam", SqlDbType.NVarChar,100),
                        new SqlParameter("@HID", SqlDbType.Int, 4),
                        new SqlParameter("@CID", SqlDbType.Int, 4)
                };
            // The insert text in Add has no @ID, so only Update's WHERE clause uses this value.
            parms[0].Value = Info.ID;
            parms[1].Value = Info.CName;
            parms[2].Value = Info.CDesc;
            parms[3].Value = Info.CSleep;
            parms[4].Value = Info.Cfood;
            parms[5].Value = Info.CTr;
            parms[6].Value = Info.CTrs;
            parms[7].Value = Info.LogIDS;
            // Add sets AlbumID from the new album before calling this method, so the value bound
            // here is that album's identity.
            parms[8].Value = Info.AlbumID;
            parms[9].Value = Info.MapParam;
            parms[10].Value = Info.HID;
            parms[11].Value = Info.CID;
            return parms;
        }
    }
}

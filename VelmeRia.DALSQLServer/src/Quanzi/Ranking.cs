/*
 * Builds ranking lists of groups, and of users for one group, by running SQL Server queries
 * through DbHelper and copying each result row into a model object. Every group list has the same
 * shape: an optional TOP clause built from num (0 means no limit), a select from NT_UserGroup
 * inner-joined to Nt_GroupType, an ORDER BY that sets the ranking, then a row-by-row copy into
 * UserGroupInfo, with GroupConfig.GetGroupType filling TypeStr. Overloads that take GroupType add
 * a filter on B.[Type]. QuanClass instead runs one COUNT query per entry of GroupConfig.GroupType,
 * and the two user lists read only UserID values and load each user through User.GetUserInfo.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VelmeRia.DALProfile;
using VelmeRia.DALFactory;
using VelmeRia.DALFactory.Quanzi;
using VelmeRia.Model;
using VelmeRia.DALSQLServer;
using VelmeRia.Common;
using VelmeRia.Config;
using System.Collections.Generic;
namespace VelmeRia.DALSQLServer.Quanzi
{
    using UserInfo = VelmeRia.Model.UserInfo;
    /// <summary>
    /// 下面是一些涉及排行榜的算法
    /// </summary>
    public class Ranking : DbBase, IRanking
    {

        /// <summary>
        /// 返回用户最近访问的小圈列表
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> LastVisitQuan(int UserID, int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            // Only a nonzero num adds a TOP clause, so 0 returns every matching row. The number is
            // spliced into the SQL text with no range check, so callers must pass 0 or a positive
            // count; for example, num = 5 gives "SELECT  top 5 ...".
            if (num != 0)
            {
                top = " top " + num + "";
            }
            // This is the only group query that sends its filter value as a SQL parameter. The
            // other filtered queries write GroupType into the SQL text as digits.
            SqlParameter parameter = new SqlParameter("@UserID", UserID);
            // One row comes back per visit row, not per group, so a group visited several times
            // can appear several times. TOP counts visit rows. For example, visits with ID 10
            // (group 3), 11 (group 5) and 12 (group 3) give groups 3 and 5 for num = 2, and 3, 5,
            // 3 for num = 3. The inner join to Nt_GroupType also leaves out groups that have no
            // type row.
            string Sql = "SELECT  " + top + "   A.GroupID, B.Type, A.Hot, A.Ding, A.GroupName, A.UserID, A.Members, A.Bulletin, A.NetWork, A.Portrait, A.Publicity, A.State, A.PostTime, A.PostIP FROM         NT_UserGroup AS A INNER JOIN          Nt_GroupType AS B ON B.GroupID = A.GroupID INNER JOIN          Nt_GroupVisit AS c ON c.GroupID = A.GroupID WHERE     (c.UserID = @UserID) ORDER BY c.ID DESC";
            // The reader is read to the end on a single forward pass, and each row becomes a new
            // UserGroupInfo in query order. The list therefore keeps the ranking that the ORDER BY
            // produced.
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, parameter);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                // GroupID, UserID, Members, NetWork, Publicity, State and PostTime are read
                // without a DBNull check. A NULL in any of them makes the Convert call throw and
                // ends the method, while the other columns are checked and left at their defaults.
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                // The stored integer is cast straight to EnumGroupPrivacy. A value outside the
                // enum's named members is still accepted as a numeric enum value.
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                // PostTime is turned into text and then parsed back. Both steps use the current
                // culture, so the value survives only where that culture formats and parses dates
                // the same way.
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                // If Type is NULL, info.Type keeps the default value from UserGroupInfo, and
                // TypeStr is still computed from that value.
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            // The reader is disposed only after the loop has run to completion, and the list is
            // returned even when no rows matched.
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 返回圈藏排序列表
        /// </summary>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> FavoriteQuan(int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // Groups are ranked by Ding, highest first. SQL Server sorts NULL as the lowest value,
            // so groups with a NULL Ding come last and keep Ding at its default in the result.
            string Sql = "select " + top + " A.[GroupID],B.[Type],Hot,Ding,[GroupName],[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],[State],[PostTime],[PostIP] From [NT_UserGroup] A inner Join Nt_GroupType B on B.GroupID=A.GroupID order by Ding desc";
            // A null parameter argument is passed because this query has no filter. The whole
            // statement is in the SQL text.
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 返回某类圈藏排序列表
        /// </summary>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> FavoriteQuan(int GroupType, int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // The query matches FavoriteQuan(num) except for the added B.[Type] filter. GroupType
            // is an int, so it is written into the SQL text as digits. A type with no groups
            // returns an empty list.
            string Sql = "select " + top + " A.[GroupID],B.[Type],Hot,Ding,[GroupName],[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],[State],[PostTime],[PostIP] From [NT_UserGroup] A inner Join Nt_GroupType B on B.GroupID=A.GroupID where B.[Type]=" + GroupType + " order by Ding desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 返回热门圈列表
        /// </summary>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> HotQuan(int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // Groups are ranked by Hot, highest first, with NULL Hot values last. Apart from the
            // ORDER BY, the select list and joins are the same as in FavoriteQuan.
            string Sql = "select " + top + " A.[GroupID],B.[Type],Hot,Ding,[GroupName],[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],[State],[PostTime],[PostIP] From [NT_UserGroup] A inner Join Nt_GroupType B on B.GroupID=A.GroupID order by Hot desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 按分类返回热门圈列表
        /// </summary>
        /// <param name="GroupType">圈类型</param>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> HotQuan(int GroupType, int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // This applies the per-type filter of FavoriteQuan(GroupType, num) to the Hot ranking.
            // A group appears here only if it has a Nt_GroupType row with that exact Type.
            string Sql = "select " + top + " A.[GroupID],B.[Type],Hot,Ding,[GroupName],[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],[State],[PostTime],[PostIP] From [NT_UserGroup] A inner Join Nt_GroupType B on B.GroupID=A.GroupID where B.[Type]=" + GroupType + " order by Hot desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 返回圈类统计信息
        /// </summary>
        /// <returns></returns>
        public DataTable QuanClass()
        {
            // The table has a fixed schema of ID, ClassName and Num. Callers read these columns by
            // name, so renaming one here changes what they see.
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("ClassName", typeof(string));
            dt.Columns.Add("Num", typeof(int));
            // Each entry of GroupConfig.GroupType becomes one row, with its key as ID and its
            // value as ClassName. Rows follow the dictionary's enumeration order, not sorted by
            // count.
            Dictionary<int, string> GroupType = GroupConfig.GroupType;
            foreach (KeyValuePair<int, string> item in GroupType)
            {
                int ID = item.Key;
                string ClassName = item.Value;
                // The query runs once per type, so the number of round trips grows with the number
                // of configured types. Because it counts join rows, a group with two Nt_GroupType
                // rows of the same Type is counted twice.
                string Sql = "Select Count(*) from NT_UserGroup A inner join Nt_GroupType B on A.GroupID=B.GroupID where [Type]=" + ID + "";
                // COUNT(*) always returns a number, so a type with no groups gets Num = 0 instead
                // of being left out. Types found in the database but not in GroupConfig.GroupType
                // are never counted.
                int Num = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, Sql, null));
                DataRow dr = dt.NewRow();
                dr["ID"] = ID;
                dr["ClassName"] = ClassName;
                dr["Num"] = Num;
                dt.Rows.Add(dr);
            }
            // The DataTable is built in memory and filled only with the scalar results above, so
            // no reader or adapter stays open after the method returns.
            return dt;
        }
        /// <summary>
        /// 按最新创建时间排序
        /// </summary>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> NewQuan(int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // Newest is judged by GroupID descending, not by PostTime. This matches creation order
            // only as far as GroupID values grow as groups are created.
            string Sql = "select " + top + " A.[GroupID],B.[Type],Hot,Ding,[GroupName],[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],[State],[PostTime],[PostIP] From [NT_UserGroup] A inner Join Nt_GroupType B on B.GroupID=A.GroupID order by A.GroupID desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 按分类最新创建时间排序
        /// </summary>
        /// <param name="GroupType">圈类型</param>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> NewQuan(int GroupType, int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // The same GroupID-descending order is used, limited to one Type. With num = 3 and
            // groups 4, 9 and 12 of that type, the result is 12, 9, 4.
            string Sql = "select " + top + " A.[GroupID],B.[Type],Hot,Ding,[GroupName],[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],[State],[PostTime],[PostIP] From [NT_UserGroup] A inner Join Nt_GroupType B on B.GroupID=A.GroupID where B.[Type]=" + GroupType + " order by A.GroupID desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 最近被更新排序
        /// </summary>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> LastUpdateQuan(int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // The derived table C keeps, for each group, the highest NT_GroupDiscuss ID, and the
            // outer query ranks groups by that value. A group with no discussion rows has no C row
            // and is dropped by the inner join. Columns that share a name with other tables in the
            // join are qualified with A so the reader gets NT_UserGroup's values.
            string Sql = "select " + top + " A.[GroupID],B.[Type],Hot,Ding,A.[GroupName],A.[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],A.[State],A.[PostTime],A.[PostIP] From [NT_UserGroup] A inner join (select GroupID,Max(ID) as ID from NT_GroupDiscuss Group by GroupID) C on C.GroupID=A.GroupID inner Join Nt_GroupType B on B.GroupID=A.GroupID order by C.ID desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 按分类最近被更新排序
        /// </summary>
        /// <param name="GroupType">圈类型</param>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserGroupInfo> LastUpdateQuan(int GroupType, int num)
        {
            List<UserGroupInfo> list = new List<UserGroupInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }

            // The per-type filter is applied after the join with the latest discussion per group.
            // Only groups of that Type that have at least one discussion row are returned, ranked
            // by most recent discussion ID.
            string Sql = "select " + top + "  A.[GroupID],B.[Type],Hot,Ding,A.[GroupName],A.[UserID],[Members],[Bulletin],[NetWork],[Portrait],[Publicity],A.[State],A.[PostTime],A.[PostIP] From [NT_UserGroup] A inner join (select GroupID,Max(ID) as ID from NT_GroupDiscuss Group by GroupID) C on C.GroupID=A.GroupID inner Join Nt_GroupType B on B.GroupID=A.GroupID where B.[Type]=" + GroupType + " order by C.ID desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, null);
            while (dr.Read())
            {
                UserGroupInfo info = new UserGroupInfo();
                info.GroupID = Convert.ToInt32(dr["GroupID"].ToString());
                if (dr["GroupName"] != DBNull.Value)
                    info.GroupName = dr["GroupName"].ToString();
                info.UserID = Convert.ToInt32(dr["UserID"].ToString());
                info.Members = Convert.ToInt32(dr["Members"].ToString());
                if (dr["Bulletin"] != DBNull.Value)
                    info.Bulletin = dr["Bulletin"].ToString();
                info.NetWork = Convert.ToInt32(dr["NetWork"].ToString());
                if (dr["Portrait"] != DBNull.Value)
                    info.Portrait = dr["Portrait"].ToString();
                info.Publicity = (EnumGroupPrivacy)Convert.ToInt32(dr["Publicity"].ToString());
                info.State = Convert.ToInt32(dr["State"].ToString());
                info.PostTime = Convert.ToDateTime(dr["PostTime"].ToString());
                if (dr["PostIP"] != DBNull.Value)
                    info.PostIP = dr["PostIP"].ToString();
                if (dr["Type"] != DBNull.Value)
                    info.Type = Convert.ToInt32(dr["Type"]);
                info.TypeStr = GroupConfig.GetGroupType(info.Type);
                if (dr["Hot"] != DBNull.Value)
                    info.Hot = Convert.ToInt32(dr["Hot"]);
                if (dr["Ding"] != DBNull.Value)
                    info.Ding = Convert.ToInt32(dr["Ding"]);
                list.Add(info);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 最近访问用户排序
        /// </summary>
        /// <param name="GroupID">小圈子ID</param>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserInfo> LastVisitUser(int GroupID, int num)
        {
            List<UserInfo> list = new List<UserInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }
            SqlParameter parameter = new SqlParameter("@GroupID", GroupID);
            // Visits are grouped per user, so TOP counts distinct users, ordered by each user's
            // latest visit, most recent first.
            string Sql = "Select " + top + " UserID from Nt_GroupVisit where GroupID=@GroupID group by UserID order by Max(VisitTime) desc";
            // Only UserID is selected, so column 0 holds it, and the full user record is fetched
            // separately for each row.
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, parameter);
            while (dr.Read())
            {
                try
                {
                    // Each user is loaded through a new User instance while the reader is still
                    // open. Any exception from the conversion or the lookup is caught and that
                    // user is left out, so the list can hold fewer than num entries. For example,
                    // if 3 IDs come back and one lookup throws, 2 users are returned.
                    UserInfo info = new User().GetUserInfo(Convert.ToInt32(dr[0]));
                    list.Add(info);
                }
                catch
                { }
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 最近加入用户排序
        /// </summary>
        /// <param name="GroupID">小圈子ID</param>
        /// <param name="num">前多少位，0为全部</param>
        /// <returns></returns>
        public List<UserInfo> LastJoinUser(int GroupID, int num)
        {
            List<UserInfo> list = new List<UserInfo>();
            string top = string.Empty;
            if (num != 0)
            {
                top = " top " + num + "";
            }
            SqlParameter parameter = new SqlParameter("@GroupID", GroupID);
            // The most recent join is judged by NT_GroupMember.ID descending, not by a timestamp.
            // Unlike LastVisitUser there is no GROUP BY, so a user with two membership rows in the
            // group would appear twice.
            string Sql = "Select " + top + " UserID from NT_GroupMember where GroupID=@GroupID Order by ID desc";
            IDataReader dr = DbHelper.ExecuteReader(CommandType.Text, Sql, parameter);
            while (dr.Read())
            {
                try
                {
                    // This follows the same load-and-skip pattern as LastVisitUser. A member whose
                    // lookup throws is dropped silently, and the remaining users keep their join
                    // order.
                    UserInfo info = new User().GetUserInfo(Convert.ToInt32(dr[0]));
                    list.Add(info);
                }
                catch
                { }
            }
            dr.Dispose();
            return list;
        }
    }
}

/*
 * Runs paged queries whose SQL pieces come from an embedded XML resource, read once into a static
 * table keyed by page code. Each public method turns its arguments into SqlConditionInfo entries
 * and calls Query. Query finds the definition, picks the ORDER BY from an optional sort map, and
 * joins tables and where. It binds only the conditions whose names appear in that text, then hands
 * everything to Pagination.ProcPage. GetUserPage also rewrites the Birthday column as text after
 * the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

using VelmeRia.DALFactory;
using VelmeRia.DALProfile;
using VelmeRia.Model;

namespace VelmeRia.DALSQLServer
{
    /// <summary>
    /// 通用分页。每个分页编号的查询 (字段、表、条件、排序) 定义在嵌入的 UtilPage.xml 中，
    /// 条件值按调用方给的参数名 (@UserID 等) 作为 SqlParameter 绑定
    /// </summary>
    public class UtilPage : DbBase, IUtilPage
    {
        /// <summary>
        /// 一个分页编号的查询定义
        /// </summary>
        private class PageDef
        {
            /// <summary>
            /// Fields, Tables, Where and Order hold the XML text with each whitespace run collapsed
            /// to one space, and "" where the element is missing.
            /// </summary>
            public string Fields;
            public string Tables;
            public string Where;
            public string Order;
            /// <summary>
            /// 选择排序的参数名 (如 @order)，其值为 Sorts 的键
            /// </summary>
            public string SortParam;
            /// <summary>
            /// Sort keys match case-insensitively, so a value of "Hot" finds a by element named
            /// "hot".
            /// </summary>
            public Dictionary<string, string> Sorts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Filled once when the type is first used; an error while reading the resource surfaces as
        /// a TypeInitializationException on that use.
        /// </summary>
        private static readonly Dictionary<string, PageDef> pages = LoadPages();

        /// <summary>
        /// 读取嵌入资源 UtilPage.xml
        /// </summary>
        private static Dictionary<string, PageDef> LoadPages()
        {
            Dictionary<string, PageDef> list = new Dictionary<string, PageDef>();
            Assembly asm = typeof(UtilPage).Assembly;
            string name = null;
            // If several resource names end with UtilPage.xml, the last one listed is loaded.
            foreach (string n in asm.GetManifestResourceNames())
            {
                if (n.EndsWith("UtilPage.xml", StringComparison.OrdinalIgnoreCase)) name = n;
            }
            XmlDocument doc = new XmlDocument();
            using (Stream s = asm.GetManifestResourceStream(name))
            {
                doc.Load(s);
            }
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("page"))
            {
                PageDef def = new PageDef();
                def.Fields = Text(e, "fields");
                def.Tables = Text(e, "tables");
                def.Where = Text(e, "where");
                def.Order = Text(e, "order");
                // With no order element, the page's key attribute becomes the sort column, e.g.
                // key="UserID" gives "order by UserID".
                if (def.Order == "") def.Order = e.GetAttribute("key");
                XmlElement sort = e.SelectSingleNode("sort") as XmlElement;
                if (sort != null)
                {
                    def.SortParam = sort.GetAttribute("param");
                    foreach (XmlElement by in sort.SelectNodes("by"))
                    {
                        // A repeated by name overwrites the earlier one.
                        def.Sorts[by.GetAttribute("name")] = by.InnerText.Trim();
                    }
                }
                // Page codes use the default case-sensitive comparer, and a repeated code replaces
                // the earlier definition.
                list[e.GetAttribute("code")] = def;
            }
            return list;
        }

        private static string Text(XmlElement e, string child)
        {
            XmlNode n = e.SelectSingleNode(child);
            // E.g. "a\n    b " becomes "a b".
            return n == null ? "" : Regex.Replace(n.InnerText, @"\s+", " ").Trim();
        }

        /// <summary>
        /// 条件值: 按 Blur 加 %，否则转为 ParamType 指定的类型
        /// </summary>
        private static object GetValue(SqlConditionInfo info)
        {
            object v = info.ParamValue;
            // Both null and DBNull are sent as DBNull.Value, before any Blur or type handling.
            if (v == null || v == DBNull.Value) return DBNull.Value;
            // Blur takes precedence over ParamType, so the value is always sent as a string; e.g.
            // "ab" with Blur 3 becomes "%ab%".
            switch (info.Blur)
            {
                case 1: return "%" + Convert.ToString(v, CultureInfo.InvariantCulture);
                case 2: return Convert.ToString(v, CultureInfo.InvariantCulture) + "%";
                case 3: return "%" + Convert.ToString(v, CultureInfo.InvariantCulture) + "%";
            }
            switch (info.ParamType)
            {
                case TypeCode.Empty:
                case TypeCode.Object:
                case TypeCode.DBNull:
                    return v;
            }
            // E.g. the string "12" with TypeCode.Int32 becomes 12; a value that cannot be
            // converted makes Convert.ChangeType throw.
            return Convert.ChangeType(v, info.ParamType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 为 sql 中出现的每个条件名建参数 (名字按 sql 中的写法); sql 中没有的条件不传
        /// </summary>
        private static SqlParameter[] GetParameters(string sql, IEnumerable<SqlConditionInfo> conditions)
        {
            List<SqlParameter> list = new List<SqlParameter>();
            List<string> added = new List<string>();
            foreach (SqlConditionInfo c in conditions)
            {
                if (c == null || c.ParamName == null) continue;
                // Names given without @ get one, so "UserID" and "@UserID" are treated the same.
                string pname = c.ParamName.StartsWith("@") ? c.ParamName : "@" + c.ParamName;
                // The lookahead rejects a match followed by a name character, so "@Key" does not
                // match the start of "@KeyLike". The search moves on to a standalone "@Key".
                // m.Value keeps the spelling used in the sql.
                Match m = Regex.Match(sql, Regex.Escape(pname) + @"(?![\w@#$])", RegexOptions.IgnoreCase);
                // Only the first condition with a given name is bound; later ones with the same
                // name are dropped.
                if (!m.Success || added.Contains(m.Value.ToLowerInvariant())) continue;
                added.Add(m.Value.ToLowerInvariant());
                list.Add(new SqlParameter(m.Value, GetValue(c)));
            }
            return list.ToArray();
        }

        /// <summary>
        /// 按定义执行: Pagination.ProcPage 先取总数，再用 ROW_NUMBER() 取第 pageIndex 页 (页码从 1 开始，小于 1 按 1)
        /// </summary>
        private static DataTable Query(string pageCode, int pageIndex, int pageSize, out int recordCount, out int pageCount, IEnumerable<SqlConditionInfo> conditions)
        {
            PageDef def;
            if (pageCode == null || !pages.TryGetValue(pageCode, out def))
                throw new ArgumentException("未定义的分页编号: " + pageCode, "pageCode");
            // A null list counts as no conditions.
            if (conditions == null) conditions = new SqlConditionInfo[0];

            string order = def.Order;
            // The ORDER BY text always comes from the definition's by elements, never from the
            // condition value. When several conditions match SortParam, the last one with a known
            // key wins. An unknown key keeps the default order.
            if (def.SortParam != null)
            {
                foreach (SqlConditionInfo c in conditions)
                {
                    string sortBy;
                    if (c != null && c.ParamValue != null && string.Equals(c.ParamName, def.SortParam, StringComparison.OrdinalIgnoreCase)
                        && def.Sorts.TryGetValue(Convert.ToString(c.ParamValue, CultureInfo.InvariantCulture).Trim(), out sortBy))
                        order = sortBy;
                }
            }
            // E.g. Tables "NT_User u" with Where "u.State=1" gives "NT_User u where u.State=1".
            string tables = def.Tables + (def.Where == "" ? "" : " where " + def.Where);
            // Parameters are searched for only in the tables, where and order text, not in Fields.
            return Pagination.ProcPage(def.Fields, tables, null, "order by " + order, pageIndex, pageSize, out recordCount, out pageCount,
                GetParameters(tables + " " + order, conditions));
        }

        /// <summary>
        /// 根据分页编号执行分页
        /// </summary>
        public DataTable GetPage(string pageCode, int pageIndex, int pageSize, out int recordCount, out int pageCount, params SqlConditionInfo[] conditions)
        {
            // Calling with no conditions passes an empty array.
            return Query(pageCode, pageIndex, pageSize, out recordCount, out pageCount, conditions);
        }

        /// <summary>
        /// 个人模块搜索: 省、市为 0 不限; 年龄 beginYear 到 endyear (0 不限); sex 为 2 不限; tx 为 1 只要有头像的
        /// </summary>
        public DataTable GetUserPage(int pr, int city, int beginYear, int endyear, int sex, int tx, int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
        {
            // 年龄换成出生年份的范围: 年龄 n 岁即出生于 今年-n 年
            int year = DateTime.Now.Year;
            // These fixed conditions are added before the caller's, so a caller condition with the
            // same name is ignored by GetParameters.
            List<SqlConditionInfo> list = new List<SqlConditionInfo>();
            list.Add(new SqlConditionInfo("@Province", pr, TypeCode.Int32));
            list.Add(new SqlConditionInfo("@City", city, TypeCode.Int32));
            // The minimum age gives the latest birth year: beginYear 20 gives @MaxYear = current
            // year − 20. An age of 0 passes 0.
            list.Add(new SqlConditionInfo("@MaxYear", beginYear > 0 ? year - beginYear : 0, TypeCode.Int32));
            // The maximum age gives the earliest birth year in the same way.
            list.Add(new SqlConditionInfo("@MinYear", endyear > 0 ? year - endyear : 0, TypeCode.Int32));
            list.Add(new SqlConditionInfo("@Sex", sex, TypeCode.Int32));
            list.Add(new SqlConditionInfo("@TX", tx, TypeCode.Int32));
            if (SqlCondition != null) list.AddRange(SqlCondition);
            DataTable dt = Query("UtilPage_GetUserPage", PageIndex, PageSize, out RecordCount, out PageCount, list);

            // 调用方按 '-' 拆生日取年份, 故生日给成 yyyy-MM-dd 文本
            DataColumn birth = dt.Columns.Add("BirthdayText", typeof(string));
            // Rows with a null Birthday keep a null BirthdayText.
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["Birthday"] != DBNull.Value)
                    dr[birth] = Convert.ToDateTime(dr["Birthday"]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            // The definition must select a Birthday column. The text column takes its name and its
            // position, so the column order stays the same.
            int ordinal = dt.Columns["Birthday"].Ordinal;
            dt.Columns.Remove("Birthday");
            birth.ColumnName = "Birthday";
            birth.SetOrdinal(ordinal);
            return dt;
        }

        /// <summary>
        /// 迷你首页 (心情日记) 分页
        /// </summary>
        public DataTable GetMinPage(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
        {
            return Query("UtilPage_GetMinPage", PageIndex, PageSize, out RecordCount, out PageCount, SqlCondition);
        }

        /// <summary>
        /// 游戏搜索: Sort 为分类ID, Key 为游戏名; "#0" 或空为不限
        /// </summary>
        public DataTable GetGamePage(string Sort, string Key, int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
        {
            int classId;
            // A Sort value that is null, "#0" or not an integer becomes class 0.
            if (Sort == null || Sort == "#0" || !int.TryParse(Sort, out classId)) classId = 0;
            if (Key == null || Key == "#0") Key = "";
            List<SqlConditionInfo> list = new List<SqlConditionInfo>();
            list.Add(new SqlConditionInfo("@ClassID", classId, TypeCode.Int32));
            // The same Key is bound twice: exactly as @Key, and wrapped in % as @KeyLike. An empty
            // Key gives "%%".
            list.Add(new SqlConditionInfo("@Key", Key, TypeCode.String));
            SqlConditionInfo like = new SqlConditionInfo("@KeyLike", Key, TypeCode.String);
            like.Blur = 3;
            list.Add(like);
            if (SqlCondition != null) list.AddRange(SqlCondition);
            return Query("UtilPage_GetGamePage", PageIndex, PageSize, out RecordCount, out PageCount, list);
        }

        /// <summary>
        /// 车友会按地区分页: province、city 为 0 不限
        /// </summary>
        public DataTable GetAreaClubPage(int province, int city, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
        {
            // No caller conditions are accepted, so only @Province and @City can be bound.
            return Query("UtilPage_GetAreaClubPage", PageIndex, PageSize, out RecordCount, out PageCount, new SqlConditionInfo[] {
                new SqlConditionInfo("@Province", province, TypeCode.Int32),
                new SqlConditionInfo("@City", city, TypeCode.Int32) });
        }

        /// <summary>
        /// 交易市场排行: param[0] 排行 (0 每日收益, 1 身价, 2 资产, 3 现金, 4 最近活跃);
        /// param[1] 范围 (0 全部, 1 好友, 2 同城); param[2] 性别 (0, 1; 2 不限); param[3] 当前用户ID
        /// </summary>
        public DataTable GetSellPage(int[] param, int PageSize, int PageIndex, out int RecordCount, out int PageCount)
        {
            // param must have at least four elements. PageSize comes before PageIndex in this
            // method's arguments, and the two are swapped into Query's order here. @Today is the
            // local date at midnight.
            return Query("UtilPage_GetSellPage", PageIndex, PageSize, out RecordCount, out PageCount, new SqlConditionInfo[] {
                new SqlConditionInfo("@Rank", param[0], TypeCode.Int32),
                new SqlConditionInfo("@Scope", param[1], TypeCode.Int32),
                new SqlConditionInfo("@Sex", param[2], TypeCode.Int32),
                new SqlConditionInfo("@UserID", param[3], TypeCode.Int32),
                new SqlConditionInfo("@Today", DateTime.Today, TypeCode.DateTime) });
        }
    }
}

using System;
using System.Data;
using System.Data.Common;

namespace VelmeRia.DALProfile
{
    /// <summary>
    /// 分页查询
    /// </summary>
    public static class Pagination
    {
        /// <summary>
        /// 取一页数据 (ROW_NUMBER 分页)
        /// </summary>
        /// <param name="fields">字段列表, 如 "a.ID,a.Title,b.UserName"</param>
        /// <param name="tables">表及条件, 如 "NT_Blog a inner join NT_User b on a.UserID=b.UserID where ..."</param>
        /// <param name="keyField">主键字段, 排序为空时按它排序</param>
        /// <param name="orderBy">排序子句, 含 "order by"</param>
        /// <param name="pageIndex">页码, 从 1 开始</param>
        /// <param name="pageSize">每页行数</param>
        /// <param name="recordCount">总行数</param>
        /// <param name="pageCount">总页数</param>
        /// <param name="parms">条件中的参数 (两条查询都用)</param>
        public static DataTable ProcPage(string fields, string tables, string keyField, string orderBy, int pageIndex, int pageSize, out int recordCount, out int pageCount, params DbParameter[] parms)
        {
            recordCount = Convert.ToInt32(DbHelper.ExecuteScalar(CommandType.Text, "select count(*) from " + tables, parms));
            pageCount = (recordCount + pageSize - 1) / pageSize;
            if (pageIndex < 1) pageIndex = 1;
            if (orderBy == null || orderBy.Trim() == string.Empty) orderBy = "order by " + keyField;

            string sql = "select * from (select ROW_NUMBER() over (" + orderBy + ") as RowNum, " + fields + " from " + tables
                + ") as PageTable where RowNum between @StartRow and @EndRow order by RowNum";
            DbParameter start = DbHelper.Provider.CreateParameter();
            start.ParameterName = "@StartRow";
            start.DbType = DbType.Int32;
            start.Value = (pageIndex - 1) * pageSize + 1;
            DbParameter end = DbHelper.Provider.CreateParameter();
            end.ParameterName = "@EndRow";
            end.DbType = DbType.Int32;
            end.Value = pageIndex * pageSize;

            DbParameter[] all = new DbParameter[(parms == null ? 0 : parms.Length) + 2];
            if (parms != null) parms.CopyTo(all, 0);
            all[all.Length - 2] = start;
            all[all.Length - 1] = end;
            DataTable dt = DbHelper.ExecuteTable(CommandType.Text, sql, all);
            dt.Columns.Remove("RowNum");
            return dt;
        }
    }
}

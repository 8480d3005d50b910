/*
 * Declares paged queries that each return a DataTable, reporting RecordCount and PageCount through
 * out parameters.
 */
using VelmeRia.Model;
using System.Data;
namespace VelmeRia.DALFactory
{
    /// <summary>
    /// GetPage chooses its query by pageCode. GetSellPage takes PageSize before PageIndex, the
    /// reverse of the other members. GetAreaClubPage and GetSellPage take no SqlConditionInfo
    /// filters, while the rest accept any number through params.
    /// </summary>
    public interface IUtilPage
    {
        //根据具体的存储过程执行分页
        DataTable GetPage(string pageCode, int pageIndex, int pageSize, out int recordCount, out int pageCount, params VelmeRia.Model.SqlConditionInfo[] conditions);

        //个人模块搜索页面分页

        DataTable GetUserPage(int pr, int city, int beginYear, int endyear, int sex, int tx, int PageIndex, int PageSize, out int RecordCount, out int PageCount, params VelmeRia.Model.SqlConditionInfo[] SqlCondition);
        //获取迷你首页分页
        DataTable GetMinPage(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params VelmeRia.Model.SqlConditionInfo[] SqlCondition);

        //游戏搜索页面分页
        DataTable GetGamePage(string Sort, string Key, int PageIndex, int PageSize, out int RecordCount, out int PageCount, params VelmeRia.Model.SqlConditionInfo[] SqlCondition);
        //仿真论坛搜索结果
        DataTable GetAreaClubPage(int province, int city, int PageIndex, int PageSize, out int RecordCount, out int PageCount);
        //交易市场搜索
        DataTable GetSellPage(int[] param, int PageSize, int PageIndex, out int RecordCount, out int PageCount);
   }
}

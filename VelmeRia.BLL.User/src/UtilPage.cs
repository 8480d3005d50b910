using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelmeRia.DALFactory;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class UtilPage
    {
        /// <summary>
        /// One static instance, created when the class first loads, is shared by every caller and
        /// every request.
        /// </summary>
        private static IUtilPage dal = DataAccess.CreateUtilPage();

         /// <summary>
        /// 公共的分页方法
        /// </summary>
        /// <param name="pageCode">要执行的查询编号</param>
        /// <param name="pageIndex">要显示的页数</param>
        /// <param name="pageSize">页面显示的数据集数量</param>
        /// <param name="recordCount">返回数据集的总数量</param>
        /// <param name="pageCount">返回页面总数量</param>
        /// <param name="conditions">SqlCondition集合</param>
        /// <returns></returns>
        public static DataTable GetPage(string pageCode, int pageIndex, int pageSize, out int recordCount, out int pageCount, params SqlConditionInfo[] conditions)
        {
            // pageCode chooses which stored query runs; recordCount and pageCount come back filled
            // in from the data layer.
            return dal.GetPage(pageCode, pageIndex, pageSize, out  recordCount, out  pageCount, conditions);
        }

         /// <summary>
        /// 获取用户分页
        /// </summary>
        /// <param name="pr">省份</param>
        /// <param name="city">城市</param>
        /// <param name="beginYear">起始年龄</param>
        /// <param name="endyear">结束年龄</param>
        /// <param name="sex">性别</param>
        /// <param name="tx">是否有头像</param>
        /// <param name="PageIndex">页数</param>
        /// <param name="PageSize">页大小</param>
        /// <param name="RecordCount">返回数据集总条数</param>
        /// <param name="PageCount">返回分页总条数</param>
        /// <param name="SqlCondition">sql附加参数</param>
        /// <returns></returns>
        public static DataTable GetUserPage(int pr, int city, int beginYear, int endyear, int sex, int tx, int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
        {
            // All filter values are passed on as given; any meaning of zero, such as "any", is
            // decided by the data layer.
            return dal.GetUserPage(pr, city, beginYear, endyear, sex, tx, PageIndex, PageSize, out  RecordCount, out  PageCount, SqlCondition);
        }

         /// <summary>
        /// 用户分页
        /// </summary>
        /// <param name="PageIndex">页数</param>
        /// <param name="PageSize">页大小</param>
        /// <param name="RecordCount">记录总数</param>
        /// <param name="PageCount">返回分页总条数</param>
        /// <param name="SqlCondition">sql附加参数</param>
        /// <returns></returns>
         public static DataTable GetMinPage(int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
         {
             // Same paging contract as GetPage, with only extra SQL conditions as filters.
             return dal.GetMinPage(PageIndex, PageSize, out RecordCount, out PageCount, SqlCondition);
         }


         public static DataTable GetGamePage(string Sort, string Key, int PageIndex, int PageSize, out int RecordCount, out int PageCount, params SqlConditionInfo[] SqlCondition)
         {
             // Sort and Key are forwarded unchanged to the game paging query.
             return dal.GetGamePage(Sort,Key, PageIndex, PageSize, out RecordCount, out PageCount, SqlCondition);
         }

         /// <summary>
        /// 俱乐部分页
        /// </summary>
        /// <param name="province">省ID</param>
        /// <param name="city">地区ID</param>
        /// <param name="PageIndex">页数</param>
        /// <param name="PageSize">页大小</param>
        /// <param name="RecordCount">记录总数</param>
        /// <returns></returns>
         public static DataTable GetAreaClubPage(int province, int city, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
         {
             // Filters clubs by province and city; the two totals are returned through the out
             // parameters.
             return dal.GetAreaClubPage(province, city,PageIndex,PageSize, out RecordCount, out PageCount);
         }

         public static DataTable GetSellPage(int[] param, int PageIndex, int PageSize, out int RecordCount, out int PageCount)
         {
             // The meaning of each entry in param is defined by the data layer; the interface takes
             // PageSize before PageIndex.
             return dal.GetSellPage(param, PageSize, PageIndex,out RecordCount, out PageCount);
         }
    }
}

using System;

namespace VelmeRia.Common
{
    /// <summary>
    /// 分页导航使用的查询参数名
    /// </summary>
    public static class NavigatorParamName
    {
        /// <summary>
        /// 页码参数 (各列表页读 Request.QueryString["Page"])
        /// </summary>
        public const string Page = "Page";
    }
}

using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// Advertisement data access: add, edit, delete, view counting and keyword lookup.
    /// </summary>
    public interface IAds
    {
        /// <summary>
        /// 增加一个广告
        /// </summary>
        /// <param name="Info">广告实体对象</param>
        int Add(AdsInfo Info);

        /// <summary>
        /// 编辑广告
        /// </summary>
        /// <param name="Info">广告实体对象</param>
        int Edit(AdsInfo Info);

        /// <summary>
        /// 添加广告浏览次数
        /// </summary>
        /// <param name="ID">广告ID</param>
        void AddViewTime(int ID);

        /// <summary>
        /// 删除广告
        /// </summary>
        /// <param name="ID">广告ID</param>
        void Del(int ID);

        /// <summary>
        /// 广告列表
        /// </summary>
        List<AdsInfo> List(string key);

        /// <summary>
        /// 广告详细信息
        /// </summary>
        /// <param name="ID">广告ID</param>
        AdsInfo Info(int ID);

        /// <summary>
        /// 取得所有的标题关键词
        /// </summary>
        string AllKeywords();
    }
}

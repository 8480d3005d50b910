using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for ads and their keywords.
    /// </summary>
    public class Ads
    {
        private readonly VelmeRia.DALFactory.IAds dal;

        public Ads()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateAds();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        public int Add(AdsInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        public int Edit(AdsInfo Info)
        {
            return dal.Edit(Info);
        }

        /// <summary>
        /// 浏览
        /// </summary>
        /// <param name="ID"></param>
        public void AddViewTime(int ID)
        {
            // Records one view of the ad.
            dal.AddViewTime(ID);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        public void Del(int ID)
        {
            dal.Del(ID);
        }

        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public List<AdsInfo> List(string key)
        {
            // key filters the list; AllKeywords returns the set of keywords.
            return dal.List(key);
        }

        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public AdsInfo Info(int ID)
        {
            return dal.Info(ID);
        }

        /// <summary>
        /// 所有关键字
        /// </summary>
        /// <returns></returns>
        public string AllKeywords()
        {
            return dal.AllKeywords();
        }
        #endregion 方法
    }
}

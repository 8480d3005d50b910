/*
 * Business-layer wrapper for a user's footprints. Each method forwards to one IFootPrint
 * data-access object obtained in the constructor and returns its result unchanged.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class FootPrint
    {
        private readonly VelmeRia.DALFactory.IFootPrint dal;

        public FootPrint()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateFootPrint();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int Add(PrintFootInfo info)
        {
            return dal.Add(info);
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Delete(int ID)
        {
            return dal.Delete(ID);
        }

        /// <summary>
        /// 足迹列表
        /// </summary>
        public List<PrintFootInfo> List(int UserID)
        {
            // The list comes from the data layer for this UserID and is passed back without
            // filtering or copying.
            return dal.List(UserID);
        }

        /// <summary>
        /// 返回一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public PrintFootInfo GetInfo(int ID)
        {
            return dal.GetInfo(ID);
        }
        /// <summary>
        /// The coordinates x and y are passed as strings, not parsed or checked here; the bool
        /// comes from the data layer.
        /// </summary>
        public bool Exist(int userid, string x, string y)
        {
            return dal.Exist(userid, x, y);
        }
    }
}

using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IFootPrint
    /// </summary>
    public interface IFootPrint
    {
        /// <summary>
        /// 增加足迹
        /// </summary>
        int Add(PrintFootInfo info);

        /// <summary>
        /// 删除足迹
        /// </summary>
        int Delete(int ID);

        /// <summary>
        /// 足迹列表
        /// </summary>
        /// <param name="UserID">用户ID</param>
        List<PrintFootInfo> List(int UserID);

        /// <summary>
        /// 一个足迹详细信息
        /// </summary>
        /// <param name="ID">足迹ID</param>
        PrintFootInfo GetInfo(int ID);

        /// <summary>
        /// 判断足迹是否存在
        /// </summary>
        /// <param name="userid">主人</param>
        /// <param name="x">X坐标</param>
        /// <param name="y">Y坐标</param>
        bool Exist(int userid, string x, string y);
    }
}

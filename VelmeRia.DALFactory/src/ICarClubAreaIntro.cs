using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// ICarClubAreaIntro 
    /// </summary>
    public interface ICarClubAreaIntro
    {
        /// <summary>
        /// 增加一个车迷会地区介绍
        /// </summary>
        /// <param name="Info">车迷会地区介绍实体</param>
        int Add(CarClubAreaIntroInfo Info);


        /// <summary>
        /// 编辑一个车迷会地区介绍
        /// </summary>
        /// <param name="Info">车迷会地区介绍实体</param>
        int Edit(CarClubAreaIntroInfo Info);

        /// <summary>
        /// 删除车迷会地区介绍
        /// </summary>
        int Del(int ID);

        /// <summary>
        /// 车迷会地区介绍列表
        /// </summary>
        List<CarClubAreaIntroInfo> List();

        /// <summary>
        /// 车迷会地区介绍详细信息
        /// </summary>
        /// <param name="ID">车迷会地区介绍ID</param>
        /// <returns>车迷会地区介绍信息</returns>
        CarClubAreaIntroInfo Info(int ID);
    }
}

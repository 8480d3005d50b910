using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IDict
    /// </summary>
    public interface IDict
    {
        /// <summary>
        /// Returns the top-level areas; CityList gives the children of one area.
        /// </summary>
        List<DictAreaInfo> GetArea();

        /// <summary>
        /// 下属省的接口
        /// </summary>
        List<DictAreaInfo> CityList(int ParertID);

        /// <summary>
        /// 地区详细信息
        /// </summary>
        /// <param name="ID">地区ID</param>
        DictAreaInfo Info(int ID);

        /// <summary>
        /// Converts between an area ID and its name; the two methods are inverses.
        /// </summary>
        string GetAreaName(int areaId);

        int GetAreaID(string areaname);
    }
}

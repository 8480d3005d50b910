/*
 * Provides area dictionary lookups (all areas, cities under a parent, single area records, and
 * name/ID conversions) by forwarding each call to an IDict implementation that the constructor
 * obtains from the DALFactory.
 */
using DAL=VelmeRia.DALFactory;
using Model=VelmeRia.Model;
using VelmeRia.Common;
using System.Collections.Generic;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 地区类
    /// </summary>
    public class Dict
    {
        private DAL.IDict dal;

        public Dict()
        {
            dal = DAL.DataAccess.CreateDict();
        }
        public List<Model.DictAreaInfo> GetArea()
        {
            return dal.GetArea();
        }
        /// <summary>
        /// 市列表
        /// </summary>
        public List<Model.DictAreaInfo> CityList(int ParertID)
        {
            return dal.CityList(ParertID);
        }
        /// <summary>
        /// 地区信息
        /// </summary>
        public Model.DictAreaInfo Info(int ID)
        {
            return dal.Info(ID);
        }
        public string GetAreaName(int areaId)
        {
            return dal.GetAreaName(areaId);
        }
        /// <summary>
        /// Inverse of GetAreaName: maps a name to its ID through the data layer, which also decides
        /// the result for an unknown name.
        /// </summary>
        public int GetAreaID(string areaname)
        {
            return dal.GetAreaID(areaname);
        }
    }
}

/*
 * CarATC forwards every call to an ICarATC data object that DataAccess.CreateCarATC supplies in
 * the constructor. It adds no checks or logic, so each result or exception comes back exactly as
 * the data layer produces it.
 */
using System;
using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.DALFactory;

namespace VelmeRia.BLL.User
{
    public class CarATC
    {
        private ICarATC dal;

        public CarATC()
        {
            dal = DataAccess.CreateCarATC();
        }

        public int Add(CarATCInfo atcinfo)
        {
            return dal.Add(atcinfo);
        }

        public CarATCInfo GetInfo(int hid)
        {
            return dal.GetInfo(hid);
        }

        public CarATCInfo GetInfo(string name) {
            return dal.GetInfo(name);
        }

        public int Delete(int hid)
        {
            return dal.Delete(hid);
        }

        public int Update(CarATCInfo atcinfo)
        {
            return dal.Update(atcinfo);
        }

        public int Count(int CID)
        {
            return dal.Count(CID);
        }

        public int Recommend(int hid)
        {
            return dal.Recommend(hid);
        }

        /// <summary>
        /// Because of params, callers may pass any number of scenic names, or none, and the data
        /// layer receives them as one array, which is empty when no names are passed.
        /// </summary>
        public List<CarATCInfo> RelatedScenicATC(params string[] scenic) {
            return dal.RelatedScenicATC(scenic);
        }

        public List<CarATCInfo> NewAtc(int num) {
            return dal.NewAtc(num);
        }
    }
}

/*
 * Data operations for CarATCInfo records, obtained from DataAccess.CreateCarATC; GetInfo is
 * overloaded to look a record up by integer id or by name.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    public interface ICarATC
    {
        int Add(CarATCInfo atcinfo);

        CarATCInfo GetInfo(int hid);

        CarATCInfo GetInfo(string name);

        int Delete(int hid);

        int Update(CarATCInfo atcinfo);

        int Count(int CID);

        int Recommend(int hid);

        List<CarATCInfo> RelatedScenicATC(params string[] scenic);

        List<CarATCInfo> NewAtc(int num);
    }
}

/*
 * Data operations for CarATCCalInfo records, created by DataAccess.CreateCarATCCal; lookups go by
 * ID or CName, and lists return as DataTable or typed list.
 */
using System.Data;
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    public interface ICarATCCal
    {
        int Add(CarATCCalInfo atccalinfo);

        CarATCCalInfo GetInfo(int ID);

        CarATCCalInfo GetInfo(string CName);

        DataTable AlbumList(int CID, int Num);

        int Delete(int ID);

        int Update(CarATCCalInfo atccalinfo);

        int Count(int Hid);

        List<CarATCCalInfo> InfoList(int Hid);

        string GetCalBlog(int num);
    }
}

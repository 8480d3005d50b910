/*
 * Business-layer wrapper over the ICarATCCal data-access object. The constructor obtains one
 * instance from the DALFactory, and each method passes its arguments straight through and returns
 * the result unchanged.
 */
using System;
using System.Collections.Generic;
using VelmeRia.Model;
using System.Data;

namespace VelmeRia.BLL.User
{
  public class CarATCCal
    {
      private readonly VelmeRia.DALFactory.ICarATCCal dal;

      public CarATCCal()
      {
          dal = VelmeRia.DALFactory.DataAccess.CreateCarATCCal();
      }
      public int Add(CarATCCalInfo atccalinfo)
      {
          return dal.Add(atccalinfo);
      }

      public CarATCCalInfo GetInfo(int ID)
      {
          return dal.GetInfo(ID);
      }

      /// <summary>
      /// CID and Num reach the data layer as given, with no range check here, and the DataTable it
      /// builds is returned as is.
      /// </summary>
      public DataTable AlbumList(int CID,int Num)
      {
          return dal.AlbumList(CID,Num);
      }

      /// <summary>
      /// This overload looks the record up by name instead of by numeric ID, and goes to the same
      /// data-access object.
      /// </summary>
      public CarATCCalInfo GetInfo(string CName)
      {
          return dal.GetInfo(CName);
      }

      public int Delete(int ID)
      {
          return dal.Delete(ID);
      }

      public int Update(CarATCCalInfo atccalinfo)
      {
          return dal.Update(atccalinfo);
      }

      public int Count(int Hid)
      {
          return dal.Count(Hid);
      }

      public List<CarATCCalInfo> InfoList(int Hid)
      {
          return dal.InfoList(Hid);
      }

      public string GetCalBlog(int num)
      {
          return dal.GetCalBlog(num);
      }
    }
}

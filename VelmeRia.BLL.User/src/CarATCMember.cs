/*
 * Business-layer wrapper for the members of one club, identified by hid. The constructor takes an
 * ICarATCMember instance from the DALFactory, and every method forwards to it unchanged.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
  public class CarATCMember
    {
      private readonly VelmeRia.DALFactory.ICarATCMember dal;

      public CarATCMember()
      {
          dal = VelmeRia.DALFactory.DataAccess.CreateCarATCMember();
      }

      public int Add(CarATCMemberInfo ATCMemberInfo)
      {
          return dal.Add(ATCMemberInfo);
      }

      public CarATCMemberInfo GetInfo(int ID)
      {
          return dal.GetInfo(ID);
      }

      /// <summary>
      /// This overload deletes by the user and club pair, while the one below takes a single record
      /// ID. C# picks between them by argument count, so passing two ints always lands here.
      /// </summary>
      public int Delete(int UserID,int HID)
      {
          return dal.Delete(UserID,HID);
      }

      /// <summary>
      /// 根据ID删除指定总监俱乐部的成员
      /// </summary>
      /// <param name="ID"></param>
      /// <returns></returns>
      public int Delete(int ID)
      {
          return dal.Delete(ID);
      }

      public int Update(CarATCMemberInfo ATCMemberInfo)
      {
          return dal.Update(ATCMemberInfo);
      }

      //获取指定的总监俱乐部的成员
      public List<CarATCMemberInfo> InfoList(int hid)
      {
          return dal.InfoList(hid);
      }

      /// <summary>
      /// 判断用户（发贴人或者发活动的人）是否属于总监俱乐部里成员
      /// </summary>
      /// <returns></returns>
      public bool IsMember(int userid,int hid)
      {
          // The answer is the data layer's bool, passed back without caching.
          return dal.IsMember(userid,hid);
      }
  } 
}

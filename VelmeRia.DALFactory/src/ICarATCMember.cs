/*
 * Member records for CarATCMemberInfo, created by DataAccess.CreateCarATCMember.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 车驾族成员接口
    /// </summary>
    public interface ICarATCMember
    {
        int Add(CarATCMemberInfo ATCMemberInfo);

        CarATCMemberInfo GetInfo(int ID);

        /// <summary>
        /// This overload deletes by a UserID and HID pair, while the single-argument overload takes
        /// the record's own ID.
        /// </summary>
        int Delete(int UserID, int HID);

        int Delete(int ID);

        int Update(CarATCMemberInfo ATCMemberInfo);

        List<CarATCMemberInfo> InfoList(int hid);

        bool IsMember(int userid, int hid);
    }
}

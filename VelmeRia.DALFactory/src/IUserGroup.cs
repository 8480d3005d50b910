/*
 * Declares create, edit, delete and query members for UserGroupInfo, plus counters and visit
 * members keyed by GroupID.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    public interface IUserGroup
    {
        int Add(UserGroupInfo Info);
        int Del(int GroupID);
        int Del(int GroupID, int UserID);
        int EditInfo(UserGroupInfo Info);
        int EditHead(UserGroupInfo Info);

        int Count(int UserID);
        bool IsMyGroup(int GroupID, int UserID);
        UserGroupInfo Info(int GroupID);
        List<UserGroupInfo> GetUserGroup(int UserID);
        CarClubInfo GetCarClubInfo(int GroupID);
        bool ExistGroup(string GroupName);
        int GetIdByName(string GroupName);


        List<UserGroupInfo> NewGroupList(int Num);
        int AddHot(int GroupID);
        int AddDing(int GroupID);

        int SetGroupType(int GroupID,int type);

        int AddVisit(int GroupID,int UserID);
        int GetVisit(int GroupID);
        int GetTopicsNum(int GroupID);
        /// <summary>
        /// Returns an untyped object array, so callers must know the element order and types the
        /// implementation fills in.
        /// </summary>
        object[] GetGroupType(int GroupID);

        /// <summary>
        /// Overload of GetUserGroup(int) with an extra num argument.
        /// </summary>
        List<UserGroupInfo> GetUserGroup(int UserID, int num);
    }
}

/*
 * Business-layer wrapper for club membership and club administrators. One ICarClubUser object,
 * created in the constructor, receives every call with its arguments unchanged and returns the
 * result as is. Nothing is validated or cached here, so two calls in a row may see different data.
 */
using System;
using System.Data;
using VelmeRia.Common;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class CarClubUser
    {
        /// <summary>
        /// Readonly and set only in the constructor, so all methods share the one data-access
        /// instance.
        /// </summary>
        private readonly VelmeRia.DALFactory.ICarClubUser dal;

        public CarClubUser()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateCarClubUser();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(CarClubUserInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// Most members here take UserID first and ClubID second, and the data layer receives them
        /// in that same order; swapping them would address a different user-club pair without any
        /// error.
        /// </summary>
        public int Del(int UserID, int ClubID)
        {
            return dal.Del(UserID,ClubID);
        }

        public int SetAdmin(int UserID, int ClubID)
        {
            return dal.SetAdmin(UserID, ClubID);
        }

        public int DelAdmin(int UserID, int ClubID)
        {
            return dal.DelAdmin(UserID, ClubID);
        }

        public int Adopt(int UserID, int ClubID)
        {
            return dal.Adopt(UserID, ClubID);
        }

        /// <summary>
        /// isAdmin, isClubUser and IsAdopt are separate data-layer calls, each returning its own
        /// bool. Checking more than one costs one call each.
        /// </summary>
        public bool isAdmin(int UserID, int ClubID)
        {
            return dal.isAdmin(UserID, ClubID);
        }

        public bool isClubUser(int UserID, int ClubID)
        {
            return dal.isClubUser(UserID, ClubID);
        }

        public bool IsAdopt(int UserID, int ClubID)
        {
            return dal.IsAdopt(UserID, ClubID);
        }

        public int Count(int ClubID)
        {
            return dal.Count(ClubID);
        }

        public int UserClubCount(int UserID)
        {
            return dal.UserClubCount(UserID);
        }

        /// <summary>
        /// AdminList and UserList both return a DataTable built by the data layer for the given
        /// ClubID.
        /// </summary>
        public DataTable AdminList(int ClubID)
        {
            return dal.AdminList(ClubID);
        }

        public DataTable UserList(int ClubID)
        {
            return dal.UserList(ClubID);
        }

        public CarClubUserInfo Info(int ID)
        {
            return dal.Info(ID);
        }
        #endregion 方法
    }
}

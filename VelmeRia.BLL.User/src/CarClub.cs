/*
 * Forwards club operations (create, edit, delete, lock, recommend, and list queries for clubs and
 * their photos) directly to an ICarClub implementation that the DALFactory supplies when the
 * object is built. Integer status codes, models and lists are returned exactly as the data layer
 * produces them.
 */
using DAL = VelmeRia.DALFactory;
using Model = VelmeRia.Model;
using VelmeRia.Common;
using System.Collections.Generic;

namespace VelmeRia.BLL.User
{
    public class CarClub
    {
        /// <summary>
        /// Assigned in the constructor and used by every method; no method checks it for null.
        /// </summary>
        private DAL.ICarClub dal;
        public CarClub()
        {
            dal = DAL.DataAccess.CreateCarClub();
        }
        public int Add(Model.CarClubInfo Info)
        {
            return dal.Add(Info);
        }
        public int Edit(Model.CarClubInfo Info)
        {
             return dal.Edit(Info);
        }
        public int Del(int ID)
        {
             return dal.Del(ID);
        }
        /// <summary>
        /// Unlike Del(int), this overload also passes the user ID, and how it is applied to the
        /// deletion is decided in the data layer.
        /// </summary>
        public int Del(int ID,int UserID)
        {
            return dal.Del(ID, UserID);
        }
        public int Lock(int ID)
        {
            return dal.Lock(ID);
        }
        public int UnLock(int ID)
        {
            return dal.UnLock(ID);
        }
        public int Rec(int ID)
        {
             return dal.Rec(ID);
        }
        public int UnRec(int ID)
        {
            return dal.UnRec(ID);
        }
        public Model.CarClubInfo Info(int ID)
        {
            return dal.Info(ID);
        }
        public List<Model.CarClubInfo> RecommendClubList()
        {
            return dal.RecommendClubList();
        }
        public string GetClubPic(int clubID)
        {
            return dal.GetClubPic(clubID);
        }
        /// <summary>
        /// The num argument is passed through unchanged, so the data layer decides how zero or
        /// negative counts are handled.
        /// </summary>
        public List<Model.PhotoInfo> NewPhotos(int num)
        {
            return dal.NewPhotos(num);
        }

        public List<Model.CarClubInfo> NewClub(int num)
        {
            return dal.NewClub(num);
        }

        public List<Model.CarClubInfo> MyClub(int UserID,int num)
        {
            return dal.MyClub(UserID,num);
        }
    }
}

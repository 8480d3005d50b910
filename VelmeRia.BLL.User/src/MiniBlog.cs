/*
 * Supports short posts: saving and deleting them, reading single or latest posts, reading and
 * writing comments, and listing recent posts. Every operation is delegated to an IMiniBlog
 * implementation from the DALFactory, and only CheckAuthority adds logic of its own.
 */
using System.Data;
using DAL=VelmeRia.DALFactory;
using Model=VelmeRia.Model;
using VelmeRia.Common;
using System.Collections.Generic;
namespace VelmeRia.BLL.User
{
    public class MiniBlog
    {
        private DAL.IMiniBlog dal;
        public MiniBlog()
        {
            dal = DAL.DataAccess.CreateMiniBlog();
        }

        public int SaveMini(int userId, string content,string MType)
        {
            return dal.SaveMini(userId, content, MType);
        }
        public int DeleteMini(int userId, int miniId)
        {
            // Always passes false as the third argument, so callers of this class cannot reach the
            // other mode of the data-layer delete.
            return dal.DeleteMini(userId, miniId, false);
        }
        public Model.MiniBlogInfo GetMiniInfo(int MiniID)
        {
            return dal.GetMiniInfo(MiniID);
        }
        public bool CheckAuthority(int hostId, int guestId)
        {
            // A host viewing their own posts is allowed without a database call; for example
            // hostId 5 with guestId 5 returns true, while 5 with 7 goes to the data layer.
            if (hostId == guestId) return true;
            return dal.CheckAuthority(hostId, guestId);
        }
        public Model.MiniBlogInfo GetLastInfo(int vistor, int owner)
        {
            return dal.GetLastInfo(vistor, owner);
        }
        public IDataReader GetMiniComment(int mid)
        {
            return dal.GetMiniComment(mid);
        }
        public int GetMiniCount(int mid)
        {
            return dal.GetMiniCount(mid);
        }
        public void SaveMiniComment(int mid, string Content, int UserID,int CommentID)
        {
            dal.SaveMiniComment(mid, Content, UserID, CommentID);
        }
        public void DelMiniComent(int bid)
        {
            dal.DelMiniComent(bid);
        }
        public List<Model.MiniBlogInfo> List(int Num)
        {
            return dal.List(Num);
        }
    }
}

/*
 * Business-layer wrapper for polls: creating, deleting and counting them, and listing them for a
 * user, the user's friends or everyone. One IVote data-access object, created in the constructor,
 * receives every call with arguments unchanged, and no checks or caching happen here.
 */
using System.Data;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class Vote
    {
        private readonly VelmeRia.DALFactory.IVote dal;

        public Vote()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateVote();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info"></param>
        /// <returns></returns>
        public int Add(VoteInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="VoteID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int Del(int VoteID, int UserID)
        {
            // The order here is VoteID, then UserID, which is the reverse of FriendVote and
            // OtherVote below.
            return dal.Del(VoteID,UserID);
        }


        /// <summary>
        /// 参与投票人数加1
        /// </summary>
        /// <param name="ID">投票ID</param>
        /// <returns></returns>
        public int AddJCnt(int ID)
        {
            // The increment happens in the data layer; nothing here stops the same caller from
            // running it more than once.
            return dal.AddJCnt(ID);
        }

        /// <summary>
        /// 我发起的投票数
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int MyAddCnt(int UserID)
        {
            return dal.MyAddCnt(UserID);
        }

        /// <summary>
        /// 查找一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public VoteInfo Info(int ID)
        {
            return dal.Info(ID);
        }



        /// <summary>
        /// The list methods take Num first, and it is passed through without any bound check.
        /// </summary>
        public DataTable FriendNewVoteList(int Num, int UserID)
        {
            return dal.FriendNewVoteList(Num,UserID);
        }

        public DataTable FriendNewJoinVoteList(int Num, int UserID)
        {
            return dal.FriendNewJoinVoteList(Num, UserID);
        }

        public DataTable HotVote(int Num)
        {
            // HotVote takes only a count, so its list does not depend on any user.
            return dal.HotVote(Num);  
        }

        public DataTable MyAddVote(int Num, int UserID)
        {
            return dal.MyAddVote(Num,UserID);
        }

        /// <summary>
        /// This overload adds VoteID; C# chooses it by argument count, and both forms return a
        /// DataTable from the data layer.
        /// </summary>
        public DataTable MyAddVote(int Num, int UserID, int VoteID)
        {
            return dal.MyAddVote(Num, UserID, VoteID);
        }

        public DataTable MyJoinVote(int Num, int UserID)
        {
            return dal.MyJoinVote(Num, UserID);
        }

        /// <summary>
        ///好友的投票
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="VoteID"></param>
        /// <returns></returns>
        public DataTable FriendVote(int UserID, int VoteID)
        {
            // FriendVote and OtherVote both take UserID, then VoteID, and return the data layer's
            // DataTable as is.
            return dal.FriendVote(UserID,VoteID);
        }

        public DataTable OtherVote(int UserID, int VoteID)
        {
            return dal.OtherVote(UserID, VoteID);
        }
        #endregion 方法
    }
}

/*
 * Business-layer wrapper recording and querying a user's votes. One IToVote data-access object,
 * created in the constructor, receives every call unchanged.
 */
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class ToVote
    {
        private readonly VelmeRia.DALFactory.IToVote dal;

        public ToVote()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateToVote();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(ToVoteInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// 是否已经投票
        /// </summary>
        /// <param name="VoteID"></param>
        /// <returns></returns>
        public bool IsVote(int UserID, int VoteID)
        {
            // The order here is UserID, then VoteID.
            return dal.IsVote(UserID,VoteID);
        }

        /// <summary>
        /// This method takes VoteID first and UserID second, the reverse of IsVote, and both ints
        /// compile either way.
        /// </summary>
        public ToVoteInfo Info(int VoteID, int UserID)
        {
            return dal.Info(VoteID,UserID);
        }
        #endregion 方法
    }
}

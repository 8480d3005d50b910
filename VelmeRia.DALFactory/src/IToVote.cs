/*
 * Declares adding a ToVoteInfo and querying by user and vote IDs.
 */
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 投票记录接口类
    /// </summary>
    public interface IToVote
    {
        int Add(ToVoteInfo Info);
        bool IsVote(int UserID,int VoteID);
        /// <summary>
        /// Argument order here is VoteID then UserID, the reverse of IsVote.
        /// </summary>
        ToVoteInfo Info(int VoteID,int UserID);
    }
}

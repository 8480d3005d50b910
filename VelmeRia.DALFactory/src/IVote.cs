/*
 * Declares vote creation, deletion, counter and lookup members, plus eight listing queries that
 * each return a DataTable.
 */
using VelmeRia.Model;
using System.Data;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 投票接口类
    /// </summary>
    public interface IVote
    {
        int Add(VoteInfo Info);
        int Del(int VoteID, int UserID);
        /// <summary>
        /// AddJCnt takes a vote ID, while MyAddCnt below takes a UserID.
        /// </summary>
        int AddJCnt(int ID);
        int MyAddCnt(int UserID);
        VoteInfo Info(int ID);

        DataTable FriendNewVoteList(int Num, int UserID);
        DataTable FriendNewJoinVoteList(int Num, int UserID);
        DataTable HotVote(int Num);
        DataTable MyAddVote(int Num, int UserID);
        /// <summary>
        /// Overload of MyAddVote with an extra VoteID argument.
        /// </summary>
        DataTable MyAddVote(int Num, int UserID,int VoteID);
        DataTable MyJoinVote(int Num, int UserID);
        DataTable FriendVote(int UserID, int VoteID);
        DataTable OtherVote(int UserID, int VoteID);
    }
}

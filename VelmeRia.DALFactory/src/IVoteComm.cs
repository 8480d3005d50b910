/*
 * Declares add, count, delete and list members for VoteCommInfo; here Del returns void rather than
 * int.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    public interface IVoteComm
    {
        int Add(VoteCommInfo Info);
        int ReplyCnt(int PID);
        void Del(int ID,int UserID);
        List<VoteCommInfo> List(int PID);
        VoteCommInfo Info(int UserID, int VoteID);
    }
}

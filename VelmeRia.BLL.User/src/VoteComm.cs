/*
 * VoteComm forwards Add, ReplyCnt, Del, Info and List to an IVoteComm object from
 * DataAccess.CreateVoteComm without checks of its own. Del returns nothing, so its outcome cannot
 * be seen from this class.
 */
using System.Collections.Generic;
using VelmeRia.Model;
using VelmeRia.DALFactory;

namespace VelmeRia.BLL.User
{
    public class VoteComm
    {
        IVoteComm dal;

        public VoteComm()
        {
            dal = DataAccess.CreateVoteComm();
        }
        //增加
        public int Add(VoteCommInfo Info)
        {
            return dal.Add(Info);
        }
        //返回回复数量
        public int ReplyCnt(int PID)
        {
            return dal.ReplyCnt(PID);
        }
        //删除
        public void Del(int ID,int UserID)
        {
            dal.Del(ID,UserID);
        }
        //返回当前用户针对某投票投了票不能再次投票//添加时
        public VoteCommInfo Info(int UserID, int VoteID)
        {
           return  dal.Info(UserID,VoteID);
        }
        public List<VoteCommInfo> List(int PID)
        {
            return dal.List(PID);
        }
    }
}

using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    /// <summary>
    /// Wrapper for poll options.
    /// </summary>
    public class VoteOption
    {
        private readonly VelmeRia.DALFactory.IVoteOption dal;

        public VoteOption()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateVoteOption();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(VoteOptionInfo Info)
        {
            return dal.Add(Info);
        }

        /// <summary>
        /// 对应的选项投票数加1
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int AddCnt(int ID)
        {
            // Adds one to this option's count; call it once per vote.
            return dal.AddCnt(ID);
        }

        /// <summary>
        /// 查找一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public VoteOptionInfo Info(int ID)
        {
           return dal.Info(ID);
        }

        /// <summary>
        /// 获取投票报告的的投票选项
        /// </summary>
        /// <param name="VoteID">投票ID</param>
        /// <returns></returns>
        public List<VoteOptionInfo> OptionList(int VoteID)
        {
            return dal.OptionList(VoteID);
        }

        /// <summary>
        /// 获取投票报告的的投票选项
        /// </summary>
        /// <param name="VoteID"></param>
        /// <param name="UserID"></param>
        /// <param name="tf">投票的情况下是否登录</param>
        /// <returns></returns>
        public List<VoteOptionInfo> OptionList(int VoteID, int UserID,out bool tf)
        {
            return dal.OptionList(VoteID, UserID, out tf);
        }
        #endregion 方法
    }
}

/*
 * Declares members for VoteOptionInfo records.
 */
using System.Collections.Generic;
using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// 投票选项接口类
    /// </summary>
    public interface IVoteOption
    {
        int Add(VoteOptionInfo Info);
        int AddCnt(int ID);
        VoteOptionInfo Info(int ID);
        List<VoteOptionInfo> OptionList(int VoteID);
        /// <summary>
        /// Overload that also takes a UserID and reports an extra bool through the out parameter
        /// tf.
        /// </summary>
        List<VoteOptionInfo> OptionList(int VoteID, int UserID, out bool tf);
    }
}

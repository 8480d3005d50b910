/*
 * Business-layer wrapper that passes a DisVoteInfo straight to the IDisVote data-access object and
 * returns its result.
 */
using VelmeRia.Model;

namespace VelmeRia.BLL.User
{
    public class DisVote
    {
        private readonly VelmeRia.DALFactory.IDisVote dal;

        public DisVote()
        {
            dal = VelmeRia.DALFactory.DataAccess.CreateDisVote();
        }

        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="Info">实体</param>
        /// <returns></returns>
        public int Add(DisVoteInfo Info)
        {
            return dal.Add(Info);
        }

        #endregion 方法
    }
}

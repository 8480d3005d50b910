using VelmeRia.Model;

namespace VelmeRia.DALFactory
{
    /// <summary>
    /// IDisVote
    /// </summary>
    public interface IDisVote
    {
        /// <summary>
        /// 增加投票(Disvote)数据
        /// </summary>
        /// <param name="Info">DisVote实体</param>
        int Add(DisVoteInfo Info);
    }
}

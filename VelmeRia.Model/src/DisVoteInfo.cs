/*
 * Three int auto-properties with no logic, each 0 until set.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 不参与投票记录
    /// </summary>
    public class DisVoteInfo
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public int VoteID { get; set; }
    }
}

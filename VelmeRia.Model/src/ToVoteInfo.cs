/*
 * Five settable properties and no logic; OptionID is a string, unlike the integer VoteID and
 * UserID.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 投票记录
    /// </summary>
    public class ToVoteInfo
    {
        public string Content { get; set; }
        public int ID { get; set; }
        public string OptionID { get; set; }
        public int UserID { get; set; }
        public int VoteID { get; set; }
    }
}

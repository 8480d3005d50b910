/*
 * Four settable properties with no logic; Cnt is a plain integer that nothing here increments.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 投票选项
    /// </summary>
    public class VoteOptionInfo
    {
        public int Cnt { get; set; }
        public int ID { get; set; }
        public string OptionName { get; set; }
        public int VoteID { get; set; }
    }
}

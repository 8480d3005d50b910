/*
 * Ten settable properties and no logic; join and leave dates are split into separate year and
 * month integers, so an unset part reads 0 rather than null.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 用户职业信息
    /// </summary>
    public class UserCareerInfo
    {
        public string Company { get; set; }
        public string Description { get; set; }
        public int ID { get; set; }
        public int IsStill { get; set; }
        public int JoinMonth { get; set; }
        public int JoinYear { get; set; }
        public int LeaveMonth { get; set; }
        public int LeaveYear { get; set; }
        public string PostIP { get; set; }
        public int UserID { get; set; }
    }
}

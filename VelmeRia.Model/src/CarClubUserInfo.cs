/*
 * Five int auto-properties and no logic; isAdmin and State are raw ints that nothing checks.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 车友会成员
    /// </summary>
    public class CarClubUserInfo
    {
        public int ClubID { get; set; }
        public int ID { get; set; }
        public int isAdmin { get; set; }
        public int State { get; set; }
        public int UserID { get; set; }
    }
}

/*
 * Seventeen settable properties with no logic; Password is a plain string whose format is not
 * enforced here, State uses EnumUserState, and Portrait is an integer kept apart from the
 * PortraitDir string.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 用户
    /// </summary>
    public class UserInfo
    {
        public int City { get; set; }
        public string Email { get; set; }
        public int Integral { get; set; }
        public int Kid { get; set; }
        public string LastLoginIp { get; set; }
        public DateTime LastLoginTime { get; set; }
        public int LoginTimes { get; set; }
        public string Password { get; set; }
        public int Portrait { get; set; }
        public string PortraitDir { get; set; }
        public int Province { get; set; }
        /// <summary>
        /// ProvinceName is not derived from Province; whoever fills the object must set both.
        /// </summary>
        public string ProvinceName { get; set; }
        public string RegIP { get; set; }
        public DateTime RegTime { get; set; }
        public EnumUserState State { get; set; }
        public int UserID { get; set; }
        public string Username { get; set; }
    }
}

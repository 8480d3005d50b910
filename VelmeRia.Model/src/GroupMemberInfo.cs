/*
 * Five auto-properties and no logic; Grade is typed as EnumGroupGrade, and JoinTime defaults to
 * DateTime.MinValue.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 群组成员
    /// </summary>
    public class GroupMemberInfo
    {
        public EnumGroupGrade Grade { get; set; }
        public int GroupID { get; set; }
        public int ID { get; set; }
        public DateTime JoinTime { get; set; }
        public int UserID { get; set; }
    }
}

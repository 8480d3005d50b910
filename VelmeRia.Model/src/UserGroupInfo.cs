/*
 * Fifteen settable properties and no behaviour; Publicity is typed EnumGroupPrivacy while State
 * and Type are plain integers, and TypeStr is a separate string that nothing here derives from
 * Type, so both must be set.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 群组
    /// </summary>
    public class UserGroupInfo
    {
        public string Bulletin { get; set; }
        public int Ding { get; set; }
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int Hot { get; set; }
        public int Members { get; set; }
        public int NetWork { get; set; }
        public string Portrait { get; set; }
        public string PostIP { get; set; }
        public DateTime PostTime { get; set; }
        public EnumGroupPrivacy Publicity { get; set; }
        public int State { get; set; }
        public int Type { get; set; }
        public string TypeStr { get; set; }
        public int UserID { get; set; }
    }
}

/*
 * Nine settable properties with no logic; User and CorreUser are UserCurtInfo objects and
 * CorrespondInfo is an array, all null until a caller assigns them.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 用户动态
    /// </summary>
    public class UserLogInfo
    {
        public EnumUserAction ActionType { get; set; }
        public UserLogCorrespondInfo[] CorrespondInfo { get; set; }
        public UserCurtInfo CorreUser { get; set; }
        public string Description { get; set; }
        public int ID { get; set; }
        public DateTime LogTime { get; set; }
        public string Remark { get; set; }
        public int RepeatNum { get; set; }
        public UserCurtInfo User { get; set; }
    }
}

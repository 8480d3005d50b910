/*
 * Two static helpers: one maps an EnumStudyGrade to a display string, the other joins every
 * distinct EnumNotifyType value into a comma-separated list.
 */
using System;
using System.Linq;

namespace VelmeRia.Model
{
    /// <summary>
    /// 枚举辅助方法
    /// </summary>
    public static class EnumClass
    {
        /// <summary>
        /// 学历名称
        /// </summary>
        public static string GetEduGradeName(EnumStudyGrade grade)
        {
            switch (grade)
            {
                case EnumStudyGrade.JuniorHigh: return "初中";
                case EnumStudyGrade.SeniorHigh: return "高中";
                case EnumStudyGrade.College: return "大学";
                case EnumStudyGrade.Master: return "硕士";
                case EnumStudyGrade.Doctor: return "博士";
                // Any grade not listed above, including an undefined value cast to EnumStudyGrade,
                // gives an empty string.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// 新用户默认接收邮件提醒的通知类型：全部 EnumNotifyType 值，以逗号分隔
        /// </summary>
        public static string GetEmailNotifyStr()
        {
            // Enum members that share a number would otherwise repeat, so Distinct keeps each
            // number once, and sorting fixes the order: values 3, 1 and 2 give "1,2,3".
            int[] types = Enum.GetValues(typeof(EnumNotifyType)).Cast<int>().Distinct().OrderBy(t => t).ToArray();
            return string.Join(",", types);
        }
    }
}

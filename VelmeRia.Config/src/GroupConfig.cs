/*
 * Loads group type ids and names from group.config on the first access to GroupType and serves
 * names by id from that cached dictionary. No reload exists here, so the table stays fixed for the
 * life of the static field.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VelmeRia.Config
{
    /// <summary>
    /// 群组类型设置, 读自 ~/config/group.config
    /// </summary>
    public static class GroupConfig
    {
        private const string ConfigPath = "~/config/group.config";

        private static Dictionary<int, string> groupType;

        /// <summary>
        /// 群组类型编号与名称, 按文件中的顺序
        /// </summary>
        public static Dictionary<int, string> GroupType
        {
            get
            {
                if (groupType == null)
                {
                    Dictionary<int, string> dic = new Dictionary<int, string>();
                    foreach (XmlNode n in Settings.Load(ConfigPath).SelectNodes("group/type"))
                        dic[int.Parse(Settings.Attr(n, "id", "0"))] = Settings.Attr(n, "name", "");
                    groupType = dic;
                }
                return groupType;
            }
        }

        /// <summary>
        /// 群组类型名称, 未知类型为空串
        /// </summary>
        public static string GetGroupType(int type)
        {
            string name;
            return GroupType.TryGetValue(type, out name) ? name : "";
        }
    }
}

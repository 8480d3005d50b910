using System;

namespace VelmeRia.Config
{
    /// <summary>
    /// 加密设置, 读自 web.config 的 appSettings. Key/IV 为 8 个 ASCII 字符 (DES)
    /// </summary>
    public static class SecretConfig
    {
        /// <summary>
        /// 登录令牌 Cookie 的 DES 密钥
        /// </summary>
        public static string UserKey
        {
            get { return Settings.AppRequired("UserKey"); }
        }

        /// <summary>
        /// 登录令牌 Cookie 的 DES 初始向量
        /// </summary>
        public static string UserIV
        {
            get { return Settings.AppRequired("UserIV"); }
        }

        /// <summary>
        /// 登录令牌各字段的分隔符
        /// </summary>
        public static char UserSeparator
        {
            get { return Settings.App("UserSeparator", "|")[0]; }
        }

        /// <summary>
        /// 邀请码的 DES 密钥
        /// </summary>
        public static string InviteKey
        {
            get { return Settings.AppRequired("InviteKey"); }
        }

        /// <summary>
        /// 邀请码的 DES 初始向量
        /// </summary>
        public static string InviteIV
        {
            get { return Settings.AppRequired("InviteIV"); }
        }

        /// <summary>
        /// 邀请码各字段的分隔符
        /// </summary>
        public static char InviteSeparator
        {
            get { return Settings.App("InviteSeparator", "|")[0]; }
        }
    }
}

/*
 * Holds one settable string, Postscript, which is null until assigned.
 */
namespace VelmeRia.Model
{
    /// <summary>
    /// 好友邀请信息
    /// </summary>
    public class InviteInfo
    {
        public string Postscript { get; set; }
    }
}

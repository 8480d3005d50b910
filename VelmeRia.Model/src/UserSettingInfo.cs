namespace VelmeRia.Model
{
    /// <summary>
    /// 用户设置
    /// 现有代码只把它作为 User.GetUSetInfo 的返回类型，没有读写任何成员。
    /// </summary>
    public class UserSettingInfo
    {
    }
}

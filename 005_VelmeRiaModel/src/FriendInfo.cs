namespace VelmeRia.Model
{
    /// <summary>
    /// 好友列表项
    /// 现有代码只把它作为 Friend.GetList 的元素类型（好友列表绑定）；成员由列表页标记与数据层一并确定。
    /// </summary>
    public class FriendInfo
    {
    }
}

namespace VelmeRia.BLL.Manage
{
    // 占位: 页面 using VelmeRia.BLL.Manage, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

namespace VelmeRia.Manage.User
{
    // 占位: 页面 using VelmeRia.Manage.User, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

namespace VelmeRia.Manage.Log
{
    // 占位: 页面 using VelmeRia.Manage.Log, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

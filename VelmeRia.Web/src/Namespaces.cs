namespace VelmeRia.Web.UI.Model
{
    // 占位: 页面 using VelmeRia.Web.UI.Model, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

namespace VelmeRia.Web.Helper.Plugin
{
    // 占位: 页面 using VelmeRia.Web.Helper.Plugin, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

namespace VelmeRia.HttpKF
{
    // 占位: 页面 using VelmeRia.HttpKF, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

namespace NetCMS.API.PDO
{
    // 占位: 页面 using NetCMS.API.PDO, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

namespace VelmeRia.Data.MySQL
{
    // 占位: 页面 using VelmeRia.Data.MySQL, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

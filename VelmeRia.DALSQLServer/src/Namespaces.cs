namespace VelmeRia.DALSQLServer.Def
{
    // 占位: 页面 using VelmeRia.DALSQLServer.Def, 命名空间只有含类型才存在
    internal static class NamespacePlaceholder { }
}

namespace VelmeRia.Model.Manage.Page
{
    /// <summary>
    /// Placeholder so that the namespace VelmeRia.Model.Manage.Page exists in the assembly:
    /// manage/miniblog/miniBlogAjax.cs imports it, and a namespace without any type does not exist
    /// for the compiler. No type of it is used.
    /// </summary>
    internal static class NamespacePlaceholder
    {
    }
}

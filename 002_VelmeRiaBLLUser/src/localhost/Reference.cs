using System.CodeDom.Compiler;
using System.ComponentModel;

namespace VelmeRia.BLL.User.localhost
{
    [GeneratedCode("System.Web.Services", "2.0.50727.1434")]
    public delegate void DeleteFileCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1434")]
    public delegate void DeleteFilePathCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1434")]
    public delegate void MakeRectImageCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1434")]
    public delegate void SaveFileCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1434")]
    public delegate void UploadFileCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}

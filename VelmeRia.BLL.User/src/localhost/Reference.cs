using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using VelmeRia.Config;

namespace VelmeRia.BLL.User.localhost
{
    /// <summary>
    /// 图片服务器 UploadService.asmx 的 SOAP 客户端代理
    /// </summary>
    [GeneratedCode("System.Web.Services", "2.0.50727.1434")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "UploadServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class UploadService : SoapHttpClientProtocol
    {
        private MySoapHeader mySoapHeaderValueField;

        /// <summary>
        /// 服务地址取自 PicConfig: 头像服务器, 未设为远程时取照片服务器
        /// </summary>
        public UploadService()
        {
            string server = PicConfig.ProtraitServer;
            if (server == "~" || server == "")
            {
                server = PicConfig.PhotoServer;
            }
            this.Url = server.TrimEnd('/') + "/UploadService.asmx";
        }

        public MySoapHeader MySoapHeaderValue
        {
            get { return this.mySoapHeaderValueField; }
            set { this.mySoapHeaderValueField = value; }
        }

        /// <summary>
        /// 保存原图并生成各尺寸缩略图
        /// </summary>
        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/SaveFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SaveFile([XmlElement(DataType = "base64Binary")] byte[] fileData, string fileName, bool isHead)
        {
            this.Invoke("SaveFile", new object[] { fileData, fileName, isHead });
        }

        /// <summary>
        /// 把文件原样保存到服务器上的相对路径
        /// </summary>
        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/UploadFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UploadFile([XmlElement(DataType = "base64Binary")] byte[] fileData, string filePath)
        {
            this.Invoke("UploadFile", new object[] { fileData, filePath });
        }

        /// <summary>
        /// 从原图裁剪头像
        /// </summary>
        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/MakeRectImage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void MakeRectImage([XmlElement(DataType = "base64Binary")] byte[] fileData, string fileName, int x, int y, int w, int h)
        {
            this.Invoke("MakeRectImage", new object[] { fileData, fileName, x, y, w, h });
        }

        /// <summary>
        /// 删除原图和各尺寸缩略图
        /// </summary>
        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DeleteFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void DeleteFile(string fileName, bool isHead)
        {
            this.Invoke("DeleteFile", new object[] { fileName, isHead });
        }

        /// <summary>
        /// 删除服务器上相对路径的文件
        /// </summary>
        [SoapHeader("MySoapHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/DeleteFilePath", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void DeleteFilePath(string filePath)
        {
            this.Invoke("DeleteFilePath", new object[] { filePath });
        }
    }

    /// <summary>
    /// 发给图片服务器的验证头
    /// </summary>
    [GeneratedCode("System.Web.Services", "2.0.50727.1434")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public partial class MySoapHeader : SoapHeader
    {
        private string passwordField;

        public string Password
        {
            get { return this.passwordField; }
            set { this.passwordField = value; }
        }
    }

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

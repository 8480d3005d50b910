<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="errorpage.aspx.cs" Inherits="VelmeRia.Web.user.ErrorPage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">错误提示</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <div class="pagemsg" style="margin:60px auto;width:420px;border:1px solid #ccc;padding:16px;">
            <h3>错误提示</h3>
            <p class="error"><asp:Literal ID="LtrMsg" runat="server" Mode="Encode">出错了</asp:Literal></p>
            <p><a href="/user/index.aspx">返回首页</a></p>
        </div>
    </form>
</body>
</html>

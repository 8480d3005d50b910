<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="reset.aspx.cs" Inherits="VelmeRia.Web.RegVerify" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>验证 Email 地址</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="width:420px;margin:60px auto;">
        <h2 id="pagetitle" runat="server">验证 Email 地址</h2>
        <p class="error"><asp:Literal ID="LtrTitle" runat="server"></asp:Literal></p>
        <p><a href="/user/index.aspx">返回首页</a></p>
    </div>
</body>
</html>

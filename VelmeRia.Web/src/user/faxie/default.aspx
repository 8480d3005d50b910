<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="VelmeRia.Web.user.faxie._default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>VelmeRia</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <h1 id="pagetitle" runat="server">VelmeRia</h1>
    <p><a href="/user/index.aspx">进入首页</a></p>
</body>
</html>

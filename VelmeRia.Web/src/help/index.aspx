<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="VelmeRia.Web.help.index" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>帮助 - <%= title %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="/about/Default.aspx">关于我们</a> | <a href="/guestbook.aspx">意见反馈</a></p>
        <h2 id="pagetitle" runat="server">帮助中心</h2>
        <h3><%= title %></h3>
        <div id="divContent" runat="server"></div>
    </div>
</body>
</html>

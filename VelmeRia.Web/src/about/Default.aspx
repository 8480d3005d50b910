<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="VelmeRia.Web.about._default" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>关于我们</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="/help/index.aspx">帮助</a> | <a href="/guestbook.aspx">意见反馈</a></p>
        <h2 id="pagetitle" runat="server">关于我们</h2>
        <p>VelmeRia 是一个交友社区：在这里找到朋友，分享相册、日志和心情。</p>
    </div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Top.aspx.cs" Inherits="VelmeRia.Web.manage.Top" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>后台管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="border-bottom:1px solid #ccc;">
    <h2 id="pagetitle" runat="server" style="float:left;margin:16px;">后台管理</h2>
    <p style="float:right;margin:22px 16px;">
        <a href="/manage/main.aspx" target="main">管理首页</a> |
        <a href="/manage/admin/modifypwd.aspx" target="main">修改密码</a> |
        <a href="/user/index.aspx" target="_blank">网站首页</a> |
        <a href="/Login.aspx?a=out" target="_top">退出</a>
    </p>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="setSpacebg.aspx.cs" Inherits="VelmeRia.Web.user.Space.profileedit.setSpacebg" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>设置空间模板<%= infoMessage %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="width:420px;margin:60px auto;">
        <h2>设置空间模板<%= infoMessage %></h2>
        <div id="showMessageDiv" runat="server"></div>
        <p><a href="default.aspx">返回模板列表</a> | <a href="/user/Space/MySpace.aspx">预览我的空间</a></p>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SkinList.aspx.cs" Inherits="VelmeRia.Web.Inc.skin.SkinList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>空间装扮</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <h3>空间装扮</h3>
        <ul><li><a href="/user/Space/profileedit/default.aspx">空间模板</a></li><li><a href="skin_bg.aspx">背景</a></li><li><a href="skin_cbg.htm">内容背景</a></li><li><a href="skin_tit.aspx">标题</a></li><li><a href="skin_nav.htm">导航</a></li><li><a href="skin_mouse.aspx">鼠标</a></li><li><a href="skin_float.aspx">挂件</a></li><li><a href="skin_mood.aspx">心情</a></li></ul>
        <p><a href="/Inc/skin/SkinList.aspx">返回装扮列表</a></p>
    </form>
</body>
</html>

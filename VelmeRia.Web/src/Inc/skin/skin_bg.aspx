<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="skin_bg.aspx.cs" Inherits="VelmeRia.Web.Inc.skin.skin_bg" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择背景</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <h3>选择背景</h3>
        <p>默认背景 (本站只带最简样式)。</p>
        <p><a href="/Inc/skin/SkinList.aspx">返回装扮列表</a></p>
    </form>
</body>
</html>

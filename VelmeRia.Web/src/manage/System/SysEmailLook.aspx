<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SysEmailLook.aspx.cs" Inherits="VelmeRia.Web.manage.System.SysEmailLook" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邮件预览</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <div id="divContent" runat="server"></div>
    </form>
</body>
</html>

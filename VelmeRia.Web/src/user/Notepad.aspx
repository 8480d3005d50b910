<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Notepad.aspx.cs" Inherits="VelmeRia.Web.user.Notepad" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>记事本</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">记事本</h2>
        <p><a href="/user/default.aspx">首页</a></p>
        <form id="form1" runat="server">
            <p><textarea id="Content" runat="server" rows="16" cols="80"></textarea></p>
            <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /> <span id="span_Result" runat="server"></span></p>
        </form>
    </div>
</body>
</html>

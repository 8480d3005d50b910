<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="resetpwd.aspx.cs" Inherits="VelmeRia.Web.user.resetpwd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">重置密码</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="width:420px;margin:60px auto;">
        <h2>重置密码</h2>
        <form method="post" action="/user/resetpwd.aspx">
            <input type="hidden" name="Action" value="Submit" />
            <input type="hidden" name="email" value="<%# Server.HtmlEncode(semail ?? "") %>" />
            <input type="hidden" name="code" value="<%# Server.HtmlEncode(scode ?? "") %>" />
            <p>Email：<%# Server.HtmlEncode(semail ?? "") %></p>
            <p>新密码：<br /><input type="password" name="TxtNewPass" /></p>
            <p><input type="submit" value="重置密码" /></p>
        </form>
    </div>
</body>
</html>

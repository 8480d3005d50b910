<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="retrieve.aspx.cs" Inherits="VelmeRia.Web.user.retrieve" EnableSessionState="True" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>找回密码</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="width:420px;margin:60px auto;">
        <h2 id="pagetitle" runat="server">找回密码</h2>
        <p class="<%# flag == 1 ? "" : "error" %>"><%# Server.HtmlEncode(errmsg) %></p>
        <% if (flag != 1) { %>
        <form method="post" action="/user/retrieve.aspx">
            <input type="hidden" name="HidAction" value="Submit" />
            <p>注册时的 Email：<br /><input type="text" name="TxtEmail" value="<%# Server.HtmlEncode(email ?? "") %>" /></p>
            <p>验证码：<br /><input type="text" name="TxtVerify" size="6" /> <img src="/image.aspx" alt="验证码" onclick="this.src='/image.aspx?'+Math.random()" /></p>
            <p><input type="submit" value="发送重置密码邮件" /></p>
        </form>
        <% } %>
        <p><a href="/user/index.aspx">返回登录</a></p>
    </div>
</body>
</html>

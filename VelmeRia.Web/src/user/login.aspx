<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.cs" Inherits="VelmeRia.Web.user.login" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员登录</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="width:320px;margin:60px auto;">
        <h2 id="pagetitle" runat="server">会员登录</h2>
        <p><asp:Literal ID="LtrCaption" runat="server"></asp:Literal></p>
        <p class="error"><%# flag == 1 ? "密码错误，请重新输入" : flag == 0 ? "该Email还没有注册" : flag == -2 ? "请重新登录" : "" %></p>
        <form method="post" action="/user/login.aspx">
            <p>Email：<br /><input type="text" name="TxtLogEmail" value="<%# Server.HtmlEncode(email) %>" /></p>
            <p>密码：<br /><input type="password" name="TxtLogPassword" /></p>
            <p><label><input type="checkbox" name="ChbLogAuto" /> 下次自动登录</label></p>
            <p><input type="submit" value="登录" /> <a href="/user/retrieve.aspx">忘记密码?</a></p>
        </form>
        <p>还没有帐号? <a href="/Register.aspx">马上注册</a></p>
    </div>
</body>
</html>

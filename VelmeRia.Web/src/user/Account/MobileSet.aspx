<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MobileSet.aspx.cs" Inherits="VelmeRia.Web.user.Account.MobileSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>绑定手机</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">绑定手机</h2>
        <p><a href="/user/Account/AccountSet.aspx">帐号</a> | <a href="/user/Account/EmailSet.aspx">邮件通知</a> | <a href="/user/Account/MgSet.aspx">MSN/GTalk</a> | <a href="/user/Account/MobileSet.aspx">手机</a> | <a href="/user/Account/NetSet.aspx">我的网络</a> | <a href="/user/privacy/privacy.aspx">隐私</a> | <a href="/user/default.aspx">首页</a></p>
        <p>返回 1 成功，2 该号码已被他人绑定</p>
        <form method="post" action="MobileSet.aspx" onsubmit="this.Mobile.value=this.txtNumber.value">
            <input type="hidden" name="Type" value="Mobile" /><input type="hidden" name="Mobile" />
            <p>手机号码：<input type="text" id="txtNumber" runat="server" /> <input type="submit" value="保存" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="invite.aspx.cs" Inherits="VelmeRia.Web.user.friend.invite" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邀请朋友</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">邀请朋友加入<%# sitenm %></h2>
    <h3>通过网址邀请</h3>
    <p>把下面的网址发给你的朋友，他们注册后会自动成为你的好友：</p>
    <p><input type="text" id="inviteurl" size="90" readonly="readonly" value="<%# inviteurl %>" /></p>
    <h3>通过 Email 邀请</h3>
    <form method="post" action="invitefine.aspx">
        <input type="hidden" name="ReVite" value="<%# reinvt %>" />
        <p>Email 地址 (多个用逗号分开)：<br /><textarea name="TxtEmails" rows="3" cols="60"><%# Server.HtmlEncode(eml) %></textarea></p>
        <p>附言：<br /><textarea name="TxtExtraNote" rows="3" cols="60"></textarea></p>
        <p><input type="submit" value="发送邀请" /></p>
    </form>
    <p><a href="inviteforfind.aspx">邀请 MSN / GTalk 联系人</a> | <a href="inviterec.aspx?a=pending">邀请记录</a></p>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="finder.aspx.cs" Inherits="VelmeRia.Web.user.friend.finder" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>找朋友</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">看看哪些联系人已经在这里</h2>
    <h3>MSN 联系人</h3>
    <form method="post" action="findmsn.aspx">
        <p>MSN 帐号：<input type="text" name="login" /> 密码：<input type="password" name="password" /> <input type="submit" value="查找" /></p>
    </form>
    <h3>GTalk 联系人</h3>
    <form method="post" action="findgtalk.aspx">
        <p>GTalk 帐号：<input type="text" name="login" />@gmail.com 密码：<input type="password" name="password" /> <input type="submit" value="查找" /></p>
    </form>
    <p>我们不会保存你的帐号和密码。</p>
    <p><a href="search.aspx">按姓名找朋友</a> | <a href="inviteforfind.aspx">邀请 MSN / GTalk 联系人</a></p>
</body>
</html>

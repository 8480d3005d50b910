<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="invitefine.aspx.cs" Inherits="VelmeRia.Web.user.friend.invitefine" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邀请结果</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">邀请结果</h2>
    <%# rest %>
    <p><a href="invite.aspx">继续邀请</a></p>
</body>
</html>

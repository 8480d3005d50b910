<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="searchnone.aspx.cs" Inherits="VelmeRia.Web.user.friend.searchnone" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>搜索结果</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">搜索结果</h2>
    <p>没有找到叫 <strong><%# Server.HtmlEncode(searchname) %></strong> 的人。</p>
    <form method="get" action="searchend.aspx">
        <p>姓名：<input type="text" name="r" value="<%# Server.HtmlEncode(searchname) %>" /> <input type="submit" value="搜索" /></p>
    </form>
    <p><a href="invite.aspx?r=">邀请你的朋友加入</a></p>
</body>
</html>

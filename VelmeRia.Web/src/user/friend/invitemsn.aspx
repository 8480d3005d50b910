<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="invitemsn.cs" Inherits="VelmeRia.Web.user.friend.invitemsn" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邀请MSN联系人</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">邀请 MSN 联系人</h2>
    <p>你有 <asp:Literal ID="Cnt" runat="server" /> 个联系人, 选择要邀请的人：</p>
    <form method="post" action="invitefine.aspx">
        <%# result %>
        <p>附言：<br /><textarea name="TxtExtraNote" rows="3" cols="60"></textarea></p>
        <p><input type="submit" value="发送邀请" /></p>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Spacefriend.aspx.cs" Inherits="VelmeRia.Web.user.Space.Spacefriend" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= Server.HtmlEncode(userName) %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function AddFriend(uid) {
            var x = new XMLHttpRequest();
            x.open('POST', '/user/friend/friendAjax.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Option=ApplyFrd&FriendID=' + uid);
            alert(x.responseText == '1' ? '已发送好友请求' : '操作失败');
        }
    </script>
</head>
<body>
    <div style="width:480px;margin:40px auto;">
        <h2 id="pagetitle" runat="server"><%= Server.HtmlEncode(userName) %> <%= Server.HtmlEncode(Province) %></h2>
        <p><img src="<%= Photo %>" alt="" /></p>
        <p>由于 <%= Server.HtmlEncode(userName) %> 的隐私设置，你不能访问他的空间。</p>
        <ul>
            <% if (IsFriend == 0 && myid != UserID) { %><li><a href="javascript:AddFriend(<%= myid %>)">加为好友</a></li><% } %>
            <% if (IsFriend == 3) { %><li>等待好友验证</li><% } %>
            <li><a href="/user/Letter/WriteLetter.aspx?r=<%= myid %>">发站内信</a></li>
            <% if (Strhref != "") { %><li><a href="<%= Strhref %>">查看头像相册</a></li><% } %>
            <li><a href="/user/default.aspx">回到我的首页</a></li>
        </ul>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="search.end.cs" Inherits="VelmeRia.Web.user.friend.searchend" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>搜索结果</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function ajax(url, data, done) {
            var x = new XMLHttpRequest();
            x.open("POST", url, true);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.onreadystatechange = function () { if (x.readyState == 4) done(x.responseText); };
            x.send(data);
        }
        function Greet(id) {
            ajax("/user/friend/friendAjax.aspx", "Option=Greet&FriendID=" + id, function (r) { alert(r == "1" ? "已打招呼" : "操作失败"); });
        }
        function AddFriend(id, name, pic, li) {
            ajax("/user/friend/friendAjax.aspx", "Option=ApplyFrd&FriendID=" + id, function (r) { document.getElementById(li).innerHTML = r == "1" ? "等待好友验证" : "操作失败"; });
        }
    </script>
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">搜索结果</h2>
    <form method="get" action="searchend.aspx">
        <p>姓名：<input type="text" name="r" value="<%# Server.HtmlEncode(searchname) %>" /> <input type="submit" value="搜索" /></p>
    </form>
    <p><%# recnum %> 个叫 <strong><%# Server.HtmlEncode(searchname) %></strong> 的人</p>
    <ul class="people-list"><%# list %></ul>
    <%# page %>
</body>
</html>

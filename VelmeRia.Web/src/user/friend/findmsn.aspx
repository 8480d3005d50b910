<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="findmsn.aspx.cs" Inherits="VelmeRia.Web.user.friend.findmsn" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>MSN联系人</title>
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
    <h2 id="pagetitle" runat="server">MSN 联系人中已在这里的朋友</h2>
    <form id="form1" runat="server">
        <p>找到 <asp:Literal ID="MsnCnt" runat="server" /> 个联系人已经注册</p>
        <ul id="MsnResult" runat="server" class="people-list"></ul>
    </form>
    <p><a href="finder.aspx">返回</a> | <a href="inviteforfind.aspx">邀请其他联系人</a></p>
</body>
</html>

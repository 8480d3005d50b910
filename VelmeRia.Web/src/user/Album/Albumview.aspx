<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="About.aspx.cs" Inherits="VelmeRia.Web.user.Album.AlbumView" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>相册</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function AddFriend(uid, name, pic, li) {
            var x = new XMLHttpRequest();
            x.open('POST', '/user/friend/friendAjax.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Option=ApplyFrd&FriendID=' + uid);
            document.getElementById(li).innerHTML = x.responseText == '1' ? '等待好友验证' : '请求失败';
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <div id="pagetitle" runat="server">
            <span id="imghead" runat="server"></span>
            <h2 id="h2title" runat="server"></h2>
            <span id="returnaction" runat="server"></span>
        </div>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <div id="SuccessMSG" runat="server"></div>
        <div id="toc" runat="server"></div>
        <div id="awrap" runat="server"></div>
        <div id="wrap" runat="server">
            <p><%= Server.HtmlEncode(AbInf.Description ?? "") %></p>
            <%= Quan %>
            <asp:DataList ID="albumviewer" runat="server">
                <ItemTemplate><%# Eval("d1") %></ItemTemplate>
            </asp:DataList>
            <div id="DivPage" runat="server"></div>
        </div>
    </div>
</body>
</html>

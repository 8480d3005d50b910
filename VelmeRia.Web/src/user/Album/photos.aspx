<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="photos.aspx.cs" Inherits="VelmeRia.Web.user.Album.photos" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= Server.HtmlEncode(title) %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><img src="<%= headImage %>" alt="" width="48" /> <%= Server.HtmlEncode(albumName) %></h2>
        <div id="tbcontrol" runat="server">
            <span id="tb3" runat="server"><a href="photos.aspx">我的相册</a></span> |
            <span id="tb1" runat="server"><a href="photos.aspx?a=all">好友的相册</a></span> |
            <span id="tb2" runat="server"><a href="tphotos.aspx">被圈的好友</a></span>
        </div>
        <p id="UpNewPhoto" runat="server" visible="false"><a href="AlbumAdd.aspx">上传新照片</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <p id="noAlbum1" runat="server"></p>
        <div id="MyAlbum" runat="server">
            <asp:Repeater ID="MyAlbumList" runat="server">
                <ItemTemplate><%# Eval("d") %></ItemTemplate>
            </asp:Repeater>
            <div id="DivPage1" runat="server"></div>
        </div>
        <div id="FriendAlbum" runat="server">
            <asp:Repeater ID="DataList1" runat="server">
                <ItemTemplate><%# Eval("d") %></ItemTemplate>
            </asp:Repeater>
            <div id="DivPage" runat="server"></div>
        </div>
        <p id="noAlbum2" runat="server">还没有相册</p>
    </div>
</body>
</html>

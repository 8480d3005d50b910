<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="tphotos.aspx.cs" Inherits="VelmeRia.Web.user.Album.tphotos" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= Server.HtmlEncode(Title) %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><img src="<%= HeadImage %>" alt="" width="48" /> <%= Server.HtmlEncode(h2Title) %> (<%= QuangCount %>)</h2>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <form id="form1" runat="server">
            <div id="tbcontrol" runat="server"><a href="tphotos.aspx">最新被圈好友</a> | <a href="tphotos.aspx?r=<%= UserID %>">我被圈的照片</a></div>
            <div id="wrap" runat="server">
                <div id="wrap_a" runat="server">
                    <asp:DataList ID="FriendLasso" runat="server">
                        <ItemTemplate><%# Eval("d1") %></ItemTemplate>
                    </asp:DataList>
                    <div id="DivPage" runat="server"></div>
                </div>
                <div id="wrap_b" runat="server">
                    <h3 id="myh" runat="server">自己相册中的照片</h3>
                    <asp:DataList ID="selfTag" runat="server">
                        <ItemTemplate><%# Eval("d1") %></ItemTemplate>
                    </asp:DataList>
                    <h3 id="otherh" runat="server">别人相册中的照片</h3>
                    <asp:DataList ID="otherTag" runat="server">
                        <ItemTemplate><%# Eval("d1") %></ItemTemplate>
                    </asp:DataList>
                </div>
            </div>
        </form>
    </div>
</body>
</html>

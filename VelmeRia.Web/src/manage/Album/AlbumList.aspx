<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AlbumList.aspx.cs" Inherits="VelmeRia.Web.manage.Album.AlbumList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">相册管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>相册管理</h3>
    <p>相册名或会员名：<asp:TextBox ID="Key" runat="server"></asp:TextBox>
        <input type="button" value="搜索" onclick="location.href='AlbumList.aspx?key=' + encodeURIComponent(document.getElementById('Key').value);" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th></th><th><a href="AlbumList.aspx?order=AlbumID">ID</a></th><th><a href="AlbumList.aspx?order=Title">相册名</a></th><th><a href="AlbumList.aspx?order=UserName">会员</a></th>
            <th><a href="AlbumList.aspx?order=ImagesCount">照片数</a></th><th><a href="AlbumList.aspx?order=CreateTime">创建时间</a></th><th><a href="AlbumList.aspx?order=GroupID">群组</a></th><th>照片</th></tr>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" name="albumchkedid" value="<%# Eval("AlbumID") %>" /></td>
                    <td><%# Eval("AlbumID") %></td>
                    <td><%# Eval("Title") %></td>
                    <td><%# Eval("UserName") %></td>
                    <td><%# Eval("ImagesCount") %></td>
                    <td><%# Eval("CreateTime") %></td>
                    <td><%# Eval("GroupID") %></td>
                    <td><a href="PhotoList.aspx?key=<%# Server.UrlEncode(Eval("Title").ToString()) %>">查看</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    <p><asp:Button ID="delAlbum" runat="server" Text="删除选中相册" OnClick="delAlbum_Click" OnClientClick="return confirm('确定删除选中的相册吗?');" /></p>
    </form>
</body>
</html>

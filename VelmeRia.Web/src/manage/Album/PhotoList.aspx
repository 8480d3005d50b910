<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PhotoList.aspx.cs" Inherits="VelmeRia.Web.manage.Album.PhotoList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">照片管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>照片管理</h3>
    <p>描述、相册名或会员名：<asp:TextBox ID="Key" runat="server"></asp:TextBox>
        <input type="button" value="搜索" onclick="location.href='PhotoList.aspx?key=' + encodeURIComponent(document.getElementById('Key').value);" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th></th><th><a href="PhotoList.aspx?order=PhotoID">ID</a></th><th>照片</th><th>描述</th><th><a href="PhotoList.aspx?order=Title">相册</a></th><th><a href="PhotoList.aspx?order=UserName">会员</a></th>
            <th><a href="PhotoList.aspx?order=FileSize">大小</a></th><th><a href="PhotoList.aspx?order=Views">浏览</a></th><th><a href="PhotoList.aspx?order=Comments">评论</a></th><th><a href="PhotoList.aspx?order=IsCover">封面</a></th><th><a href="PhotoList.aspx?order=IsLock">锁定</a></th><th>上传时间</th></tr>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" name="albumchkedid" value="<%# Eval("PhotoID") %>" /></td>
                    <td><%# Eval("PhotoID") %></td>
                    <td><a href="<%# GetOrgPic(Eval("FilePath")) %>" target="_blank"><img src="<%# GetSmallPic(Eval("FilePath").ToString(), 1) %>" alt="" width="60" /></a></td>
                    <td><%# noContent(Eval("Description"), "(无描述)") %></td>
                    <td><%# Eval("Title") %></td>
                    <td><%# Eval("UserName") %></td>
                    <td><%# viewFileSize(Eval("FileSize")) %></td>
                    <td><%# Eval("Views") %></td>
                    <td><%# Eval("Comments") %></td>
                    <td><%# isno(Eval("IsCover")) %></td>
                    <td><%# isno(Eval("IsLock")) %></td>
                    <td><%# Eval("PostTime") %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    <p><asp:Button ID="lockPhoto" runat="server" Text="锁定选中照片" OnClick="lockPhoto_Click" />
        <asp:Button ID="setCover" runat="server" Text="设为封面" OnClick="setCover_Click" />
        <asp:Button ID="delPhoto" runat="server" Text="删除选中照片" OnClick="delPhoto_Click" OnClientClick="return confirm('确定删除选中的照片吗?');" /></p>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AlbumEdit.aspx.cs" Inherits="VelmeRia.Web.user.Album.AlbumEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>编辑相册</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function DelAlbum(id) {
            if (!confirm('删除相册将同时删除其中的照片, 确定删除?')) return;
            var x = new XMLHttpRequest();
            x.open('GET', '/Inc/Ajax/AlbumOperator.aspx?action=del&r=' + id, false);
            x.send(null);
            eval(x.responseText);
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server">编辑相册</h2>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <div id="ErrMSG" runat="server" class="error"></div>
        <form id="Form1" runat="server">
            <p>相册名称：<br /><input type="text" name="title" maxlength="50" value="<%= Server.HtmlEncode(ABI.Title ?? "") %>" /></p>
            <p>相册描述：<br /><textarea name="desc" rows="3" cols="50"><%= Server.HtmlEncode(ABI.Description ?? "") %></textarea></p>
            <p>谁可以看：<asp:DropDownList ID="attr" runat="server"></asp:DropDownList></p>
            <p><input type="submit" value="保存" /> <a href="Albumview.aspx?r[1]=<%= ABI.AlbumID %>">返回相册</a>
                | <a href="javascript:DelAlbum(<%= ABI.AlbumID %>);">删除相册</a></p>
        </form>
    </div>
</body>
</html>

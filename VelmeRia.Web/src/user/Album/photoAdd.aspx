<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="photoAdd.aspx.cs" Inherits="VelmeRia.Web.user.Album.photoAdd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>上传照片</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server">上传照片到: <%= Server.HtmlEncode(ABI.Title ?? "") %></h2>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <div class="error"><%= Session["ErrMSG"] %></div>
        <form id="puform" runat="server" enctype="multipart/form-data">
            <p>可上传 <%= availExtension %> 格式, 每张不超过 <%= availFileLength / 1024 %>K</p>
            <p><input type="file" name="file1" /></p>
            <p><input type="file" name="file2" /></p>
            <p><input type="file" name="file3" /></p>
            <p><input type="submit" value="上传" /> <a href="Albumview.aspx?r[1]=<%= Server.UrlEncode(R) %>">返回相册</a></p>
        </form>
    </div>
</body>
</html>

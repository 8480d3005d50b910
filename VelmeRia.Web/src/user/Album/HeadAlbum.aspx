<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HeadAlbum.cs" Inherits="VelmeRia.Web.user.Album.HeadAlbum" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>头像相册</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><img src="<%= WhosHeadImage %>" alt="" width="48" /> <%= Server.HtmlEncode(Whos ?? "") %>的头像相册 (<%= PhotoCount %> 张)</h2>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <div id="SuccessMSG" runat="server"></div>
        <p id="toc" runat="server"><a href="/user/Space/UserHeadPhoto.aspx">上传头像</a> | <a href="PhotoEdit.aspx?r=0">编辑头像照片</a></p>
        <table><%= AlbumContent %></table>
    </div>
</body>
</html>

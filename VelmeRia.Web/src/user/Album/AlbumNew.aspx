<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AlbumNew.aspx.cs" Inherits="VelmeRia.Web.user.Album.AlbumNew" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>创建新相册</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server">创建新相册</h2>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <div class="error"><%= Session["ErrMSG"] %></div>
        <form method="post" action="AlbumNew.aspx">
            <p>相册名称：<br /><input type="text" name="title" maxlength="50" /></p>
            <p>相册描述：<br /><textarea name="desc" rows="3" cols="50"></textarea></p>
            <p>谁可以看：<select name="attr"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></p>
            <p><input type="submit" value="创建相册" /></p>
        </form>
    </div>
</body>
</html>

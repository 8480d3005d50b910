<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sPhotoEdit.aspx.cs" Inherits="VelmeRia.Web.user.Album.sPhotoEdit" EnableSessionState="True" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>编辑照片</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">编辑照片</h2>
        <form method="post" action="sPhotoEdit.aspx?r=<%= Server.UrlEncode(R) %>">
            <%= FormContent %>
        </form>
        <% if (Phi.PhotoType == 0 && Phi.UploadUser == UserID) { %><p><a href="sPhotoEdit.aspx?r=<%= Server.UrlEncode(R) %>&amp;action=sethead">设为头像</a></p><% } %>
    </div>
</body>
</html>

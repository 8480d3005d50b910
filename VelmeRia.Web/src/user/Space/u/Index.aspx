<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="VelmeRia.Web.user.Space.u.Index" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <meta http-equiv="refresh" content="0;url=/user/Space/DefaultSpace.aspx?r=<%= uID %>" />
    <title>个人空间</title>
</head>
<body>
    <p><a href="/user/Space/DefaultSpace.aspx?r=<%= uID %>">进入空间</a></p>
</body>
</html>

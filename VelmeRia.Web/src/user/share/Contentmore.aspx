<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Contentmore.aspx.cs" Inherits="VelmeRia.Web.user.share.Contentmore" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">分享</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
        <div style="margin:8px;">
        <p><a href="index.aspx?r=0">我和好友的分享</a> | <a href="index.aspx">我的分享</a> | <a href="PostShareComment.aspx">分享网址</a></p>
        </div>
    </form>
</body>
</html>

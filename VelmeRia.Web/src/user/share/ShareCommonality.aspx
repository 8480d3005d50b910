<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShareCommonality.aspx.cs" Inherits="VelmeRia.Web.user.share.ShareCommonality" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>分享</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2><%= Server.HtmlEncode(sTitle1) %></h2>
        <p><a href="index.aspx?r=0">我和好友的分享</a> | <a href="index.aspx">我的分享</a> | <a href="PostShareComment.aspx">分享网址</a></p>
        <p><a href="<%= Server.HtmlEncode(linkto) %>"><%= Server.HtmlEncode(sTitle ?? "") %></a> <%= SourceURL %></p>
        <p><%= Server.HtmlEncode(ShareContent ?? "") %></p>
        <form method="get" action="/Inc/Ajax/ShareOperator.aspx">
            <input type="hidden" name="action" value="add" />
            <input type="hidden" name="ShareType" value="<%= Server.HtmlEncode(ShareType) %>" />
            <input type="hidden" name="ShareUrl" value="<%= Server.HtmlEncode(Url ?? "") %>" />
            <input type="hidden" name="stitle" value="<%= Server.HtmlEncode(sTitle ?? "") %>" />
            <input type="hidden" name="shareID" value="<%= Server.HtmlEncode(string.IsNullOrEmpty(shareID) ? "0" : shareID) %>" />
            <input type="hidden" name="sFriendIDGroup" value="" />
            <p>说点什么：<br /><textarea name="scontent" rows="4" cols="60"></textarea></p>
            <p><span id="span_Receiver" runat="server"></span><input type="submit" value="分享" /></p>
        </form>
    </div>
</body>
</html>

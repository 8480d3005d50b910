<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pokeCommonality.aspx.cs" Inherits="VelmeRia.Web.user.pokeCommonality" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打招呼</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="width:360px;margin:40px auto;">
        <h2 id="pagetitle" runat="server">打招呼</h2>
        <% if (FriendID != "") { %>
        <p><img src="<%= UserHeadPic %>" alt="" /></p>
        <p>向 <strong><%= Server.HtmlEncode(GUserName ?? "") %></strong> 打个招呼吧！</p>
        <form id="form1" runat="server">
        </form>
        <form method="post" action="/user/friend/friendAjax.aspx">
            <input type="hidden" name="Option" value="Greet" />
            <input type="hidden" name="FriendID" value="<%= Server.HtmlEncode(FriendID) %>" />
            <p><input type="submit" value="打招呼" /> <a href="javascript:history.back()">取消</a></p>
        </form>
        <% } %>
    </div>
</body>
</html>

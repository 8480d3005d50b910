<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TopFriend.aspx.cs" Inherits="VelmeRia.Web.user.Movie.TopFriend" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">好友看电影排行</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="MovieList.aspx">电影</a> | <a href="MyMovie.aspx">我的电影</a> | <a href="FriendMovie.aspx">好友的电影</a> | <a href="TopFriend.aspx">好友排行</a></p>
        <p>类型：<asp:Literal ID="Lit_SortName" runat="server"></asp:Literal></p>
        <form method="get" action="Search.aspx" onsubmit="this.Key.value=this.moviename.value"><input type="hidden" name="Action" value="S" /><input type="hidden" name="Type" value="Key" /><input type="hidden" name="Key" />
            <input type="text" id="moviename" runat="server" /> <input type="submit" value="搜索电影" /></form>
        <form id="form1" runat="server"></form>
        <h2>谁看的电影最多</h2>
        <table class="rank">
        <asp:Repeater ID="Rpt_TopFriend" runat="server">
            <ItemTemplate>
                <tr <%# getCss(Eval("userid")) %>><td><%# Eval("Num") %></td>
                    <td><a href="/user/Space/index.aspx?r=<%# Eval("userid") %>"><%# Eval("Username") %></a></td>
                    <td><div style="background:#8ab;height:10px;width:<%# getWidth(Eval("cnt")) %>px;"></div></td>
                    <td><%# Eval("cnt") %> 部</td></tr>
            </ItemTemplate>
        </asp:Repeater>
        </table>
    </div>
</body>
</html>

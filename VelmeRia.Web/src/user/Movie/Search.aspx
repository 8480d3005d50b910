<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="VelmeRia.Web.user.Movie.Search" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">搜索电影</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="MovieList.aspx">电影</a> | <a href="MyMovie.aspx">我的电影</a> | <a href="FriendMovie.aspx">好友的电影</a> | <a href="TopFriend.aspx">好友排行</a></p>
        <p>类型：<asp:Literal ID="Lit_SortName" runat="server"></asp:Literal></p>
        <form method="get" action="Search.aspx"><input type="hidden" name="Action" value="S" /><select name="Type"><option value="Key">片名</option><option value="Director">导演</option><option value="Billing">演员</option><option value="Year">年份</option></select>
            <input type="text" id="moviename" name="Key" runat="server" /> <input type="submit" value="搜索电影" /></form>
        <form id="form1" runat="server"></form>
        <h2>按<asp:Literal ID="Lit_Type" runat="server"></asp:Literal>搜索 “<asp:Literal ID="Lit_Key" runat="server"></asp:Literal>”：共 <asp:Literal ID="Lit_Cnt" runat="server"></asp:Literal> 部</h2>
        <div id="DivResult" runat="server"></div>
        <asp:Repeater ID="Rpt_List" runat="server">
            <ItemTemplate>
                    <div class="movie" style="border-bottom:1px solid #ddd;padding:6px 0;">
                        <a href="Movie.aspx?ID=<%# Eval("MovieID") %>"><img src="<%# Eval("PosterFile") %>" width="60" alt="" style="float:left;margin-right:8px;" /></a>
                        <p><a href="Movie.aspx?ID=<%# Eval("MovieID") %>"><b><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></b></a> (<%# Eval("YearOnShow") %>) <%# getSort(Eval("MovieID")) %></p>
                        <p>导演：<%# getDirector(Eval("Director")) %>　主演：<%# getBilling(Eval("Billing")) %></p>
                        <p>评分 <%# Eval("Score") %>　<%# Eval("Wanna") %> 人想看</p>
                        <div style="clear:both;"></div>
                    </div>
            </ItemTemplate>
        </asp:Repeater>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

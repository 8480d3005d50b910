<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FriendMovie.aspx.cs" Inherits="VelmeRia.Web.user.Movie.FriendMovie" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">好友的电影</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="MovieList.aspx">电影</a> | <a href="MyMovie.aspx">我的电影</a> | <a href="FriendMovie.aspx">好友的电影</a> | <a href="TopFriend.aspx">好友排行</a></p>
        <p>类型：<asp:Literal ID="Lit_SortName" runat="server"></asp:Literal></p>
        <form method="get" action="Search.aspx" onsubmit="this.Key.value=this.moviename.value"><input type="hidden" name="Action" value="S" /><input type="hidden" name="Type" value="Key" /><input type="hidden" name="Key" />
            <input type="text" id="moviename" runat="server" /> <input type="submit" value="搜索电影" /></form>
        <form id="form1" runat="server"></form>
        <h2>好友看过的电影 (<span id="span_MCnt" runat="server"></span>)</h2>
        <asp:Repeater ID="Rpt_FriendMovie" runat="server">
            <ItemTemplate>
                <div class="movie" style="border-bottom:1px solid #ddd;padding:6px 0;">
                    <img src="<%# getHead(Eval("FilePath"), Eval("UserID")) %>" width="30" alt="" />
                    <a href="/user/Space/index.aspx?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a> 看过
                    <a href="Movie.aspx?ID=<%# Eval("MovieID") %>"><b><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></b></a> (<%# Eval("YearOnShow") %>)
                    <span class="<%# getCSS(Eval("Score")) %>">评分 <%# Eval("Score") %></span> <%# Eval("PostTime") %>
                    <%# getContent(Eval("Comment")) %>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <div id="DivPage" runat="server"></div>
        <h3>好友想看 (<span id="span_ThinkCnt" runat="server"></span>)</h3>
        <asp:Repeater ID="Rpt_ThinkLookMovie" runat="server">
            <ItemTemplate><a href="Movie.aspx?ID=<%# Eval("MovieID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a> </ItemTemplate>
        </asp:Repeater>
        <h3>随便看看</h3>
        <asp:Repeater ID="Rpt_HotMovie" runat="server">
            <ItemTemplate><a href="Movie.aspx?ID=<%# Eval("MovieID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a> </ItemTemplate>
        </asp:Repeater>
    </div>
</body>
</html>

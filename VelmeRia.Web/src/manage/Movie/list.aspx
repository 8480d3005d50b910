<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.cs" Inherits="VelmeRia.Web.manage.Movie.List" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">电影列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>电影列表 <a href="/manage/Movie/movieadd.aspx">添加电影</a></h3>
    <p>片名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>海报</th><th>片名</th><th>导演</th><th>主演</th><th>年份</th><th>评论</th><th>看过</th><th>想看</th><th>推荐</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_MovieList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("MovieID") %></td>
                    <td><img src="<%# Eval("PosterFile") %>" alt="" width="50" /></td>
                    <td><%# Eval("Title") %></td>
                    <td><%# Eval("Director") %></td>
                    <td><%# Eval("Billing") %></td>
                    <td><%# Eval("YearOnShow") %></td>
                    <td><%# Eval("Comments") %></td>
                    <td><%# Eval("Seen") %></td>
                    <td><%# Eval("Wanna") %></td>
                    <td><%# getRec(Eval("IsRec")) %></td>
                    <td><a href="/manage/Movie/movieedit.aspx?ID=<%# Eval("MovieID") %>">修改</a>
                        <a href="/manage/Movie/piclist.aspx?movieid=<%# Eval("MovieID") %>">海报</a>
                        <%# Eval("IsRec").ToString() == "0" ? "<a href=\"list.aspx?action=rec&amp;id=" + Eval("MovieID") + "\">推荐</a>" : "<a href=\"list.aspx?action=unrec&amp;id=" + Eval("MovieID") + "\">取消推荐</a>" %>
                        <a href="list.aspx?action=del&amp;id=<%# Eval("MovieID") %>" onclick="return confirm('确定删除该电影吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

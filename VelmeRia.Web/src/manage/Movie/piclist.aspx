<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="piclist.aspx.cs" Inherits="VelmeRia.Web.manage.Movie.piclist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">电影海报</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <asp:HiddenField ID="HidMID" runat="server" />
    <h3>《<asp:Literal ID="Lit_MovieName" runat="server"></asp:Literal>》的海报 <a href="list.aspx">返回电影列表</a></h3>
    <asp:DataList ID="Rpt_MoviePicList" runat="server" RepeatColumns="4" RepeatDirection="Horizontal" CellPadding="6">
        <ItemTemplate>
            <img src="<%# Eval("FileName") %>" alt="" width="120" /><br />
            <%# Eval("PostTime") %><br />
            <a href="piclist.aspx?movieid=<%# Eval("MovieID") %>&amp;action=setpic&amp;id=<%# Eval("ID") %>">设为海报</a>
            <a href="piclist.aspx?movieid=<%# Eval("MovieID") %>&amp;action=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a>
        </ItemTemplate>
    </asp:DataList>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

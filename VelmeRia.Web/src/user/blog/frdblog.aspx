<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="frdblog.aspx.cs" Inherits="VelmeRia.Web.user.blog.frdblog" %>
<%@ Import Namespace="VelmeRia.Web" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>好友的日志</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><%# babt ? "提到我的日志" : "好友的日志" %></h2>
        <p><a href="edit.aspx">写新日志</a> | <a href="myblog.aspx">我的日志</a> | <a href="frdblog.aspx">好友的日志</a> | <a href="frdblog.aspx?a=about">提到我的日志</a></p>
        <p>共 <asp:Literal ID="LtrNum" runat="server"></asp:Literal> 篇日志</p>
        <form id="form1" runat="server">
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <div class="blog">
                        <h3><a href="article.aspx?r=<%# Eval("ID") %>"><%# BlogUi.GetTitle(Eval("Title")) %></a></h3>
                        <p><img src="<%# GetSmallHeadPic(Eval("FilePath")) %>" alt="" width="30" />
                            <a href="userblog.aspx?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a> <%# Eval("PostTime") %></p>
                        <div><%# Eval("Content") %></div>
                        <p><%# BlogUi.GetReads(Eval("ID"), Eval("Reads")) %> | <%# BlogUi.GetComments(Eval("ID"), Eval("Comments")) %></p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

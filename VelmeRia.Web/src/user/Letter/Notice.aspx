<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Notice.aspx.cs" Inherits="VelmeRia.Web.user.Letter.Notice" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>通知</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/Letter/Inbox.aspx">收件箱</a> | <a href="/user/Letter/OutBox.aspx">发件箱</a> | <a href="/user/Letter/Notice.aspx">通知</a> | <a href="/user/Letter/WriteLetter.aspx">写私信</a></p>
    <h2 id="pagetitle" runat="server">通知</h2>
    <form id="Form1" runat="server">
        <ul>
            <asp:Repeater ID="Rpt_Notice" runat="server">
                <ItemTemplate>
                    <li<%# getisNew(Eval("IsRead")) %>>
                        <span class="<%# getCss(Eval("MsgType")) %>"><%# getContent(Eval("MsgType"), Eval("Correspond"), Eval("Sender"), Eval("UserName")) %></span>
                        <span class="time"><%# Eval("PostTime", "{0:yyyy-MM-dd HH:mm}") %></span>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server" class="pagination"></div>
    </form>
</body>
</html>

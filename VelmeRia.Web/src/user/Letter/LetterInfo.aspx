<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LetterInfo.aspx.cs" Inherits="VelmeRia.Web.user.Letter.LetterInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>私信</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/Letter/Inbox.aspx">收件箱</a> | <a href="/user/Letter/OutBox.aspx">发件箱</a> | <a href="/user/Letter/Notice.aspx">通知</a> | <a href="/user/Letter/WriteLetter.aspx">写私信</a></p>
    <h2 id="pagetitle" runat="server">私信</h2>
    <form id="form1" runat="server">
        <h3 id="H_Title" runat="server"></h3>
        <div id="div_Suc" runat="server" visible="false"></div>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <ul>
            <asp:Repeater ID="Rpt_LetterInfo" runat="server">
                <ItemTemplate>
                    <li>
                        <a href="/user/space/?r=<%# Eval("Sender") %>"><img src="<%# getHead(Eval("FilePath"), Eval("Sender")) %>" alt="" /></a>
                        <a href="/user/space/?r=<%# Eval("Sender") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a>
                        <span class="time"><%# getTime(Eval("PostTime")) %></span>
                        <p><%# getContent(Eval("Content"), Eval("Sender")) %></p>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server" class="pagination"></div>
        <p>回复：<br /><asp:TextBox ID="Txt_Content" runat="server" TextMode="MultiLine" Rows="6" Columns="60" /></p>
        <asp:HiddenField ID="Hid_LetterID" runat="server" />
        <asp:HiddenField ID="Hid_Receiver" runat="server" />
        <p><asp:Button ID="Button1" runat="server" Text="回复" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>

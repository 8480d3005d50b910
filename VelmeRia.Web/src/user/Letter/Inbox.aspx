<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Inbox.aspx.cs" Inherits="VelmeRia.Web.user.Letter.Inbox" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>收件箱</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 删除私信: Inc/Ajax/del.aspx 返回删除的行数
        function DelLetter(type, id) {
            if (!confirm("确定删除这封私信吗?")) return;
            var x = new XMLHttpRequest();
            x.open("GET", "/Inc/Ajax/del.aspx?Type=" + type + "&ID=" + id, true);
            x.onreadystatechange = function () { if (x.readyState == 4) { if (x.responseText == "1") location.reload(); else alert("删除失败"); } };
            x.send(null);
        }
    </script>
</head>
<body>
    <p class="nav"><a href="/user/Letter/Inbox.aspx">收件箱</a> | <a href="/user/Letter/OutBox.aspx">发件箱</a> | <a href="/user/Letter/Notice.aspx">通知</a> | <a href="/user/Letter/WriteLetter.aspx">写私信</a></p>
    <h2 id="pagetitle" runat="server">收件箱</h2>
    <form id="Form1" runat="server">
        <p>共 <span id="span_Count" runat="server"></span> 封私信</p>
        <ul>
            <asp:Repeater ID="Rpt_Inbox" runat="server">
                <ItemTemplate>
                    <li class="<%# getClass(Eval("IsReply"), Eval("ID")) %>">
                        <a href="/user/space/?r=<%# getUserID(Eval("Sender"), Eval("Receiver")) %>"><img src="<%# getHead(Eval("FilePath"), Eval("Sender"), Eval("Receiver")) %>" alt="" /></a>
                        <a href="/user/space/?r=<%# getUserID(Eval("Sender"), Eval("Receiver")) %>"><%# Server.HtmlEncode(getUserName(Eval("UserName"), Eval("Sender"), Eval("Receiver"))) %></a>
                        <span class="time"><%# getTime(Eval("PostTime")) %></span>
                        <a href="LetterInfo.aspx?LetterID=<%# Eval("ID") %>"><strong><%# Server.HtmlEncode(Eval("Title").ToString()) %></strong></a>
                        <p><%# getContent(Eval("ID")) %></p>
                        <a href="LetterInfo.aspx?LetterID=<%# Eval("ID") %>">查看/回复</a>
                        <a href="javascript:DelLetter('InLett', <%# Eval("ID") %>);">删除</a>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server" class="pagination"></div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dialog.aspx.cs" Inherits="VelmeRia.Web.user.leaveword.dialog" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>对话录</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 删除留言: board.aspx 收到 Option=Delete 时删除并返回 1
        function del(id) {
            if (!confirm("确定删除这条留言吗?")) return;
            var x = new XMLHttpRequest();
            x.open("POST", "/user/leaveword/board.aspx", true);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.onreadystatechange = function () { if (x.readyState == 4) { if (x.responseText == "1") location.reload(); else alert("删除失败"); } };
            x.send("Option=Delete&ID=" + id);
        }
    </script>
</head>
<body>
    <h2 id="pagetitle" runat="server">对话录</h2>
    <form id="form1" runat="server">
        <p><img id="ImgPortrait" runat="server" src="" alt="" /> <asp:Literal ID="LtrCaption" runat="server" /> 的对话, 共 <asp:Literal ID="LtrNum" runat="server" /> 条</p>
        <p><a href="board.aspx?r=<%# uid1 %>"><%# Server.HtmlEncode(uname1) %>的留言板</a> | <a href="board.aspx?r=<%# uid2 %>"><%# Server.HtmlEncode(uname2) %>的留言板</a></p>
        <div id="DivPost" runat="server">
            <input type="hidden" name="Action" value="LeaveWord" />
            <input type="hidden" name="opposing" value="<%# uid2 %>" />
            <p>给 <%# Server.HtmlEncode(uname2) %> 留言：<br /><textarea name="TxtBody" rows="4" cols="60"></textarea></p>
            <p><input type="submit" value="留言" /> (每条最多 200 字)</p>
        </div>
        <ol>
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <li>
                        <a href="/user/space/?r=<%# Eval("Sender") %>"><img src="<%# GetSmallHeadPic(Eval("FilePath"), 1, (int)Eval("Sender")) %>" alt="" /></a>
                        <a href="/user/space/?r=<%# Eval("Sender") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a>
                        <span class="time"><%# VelmeRia.Common.Public.getTimeSpan((DateTime)Eval("PostTime")) %></span>
                        <%# ShowDel(Eval("ID"), Eval("Sender")) %>
                        <p><%# Server.HtmlEncode(Eval("Content").ToString()) %></p>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ol>
        <div id="DivPage" runat="server" class="pagination"></div>
    </form>
</body>
</html>

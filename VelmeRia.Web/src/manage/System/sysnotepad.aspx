<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sysnotepad.aspx.cs" Inherits="VelmeRia.Web.manage.System.sysnotepad" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">留言反馈</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>留言反馈 <a href="/guestbook.aspx" target="_blank">前台留言页</a></h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>会员</th><th>内容</th><th>时间</th><th>IP</th><th>回复</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_SysNotepad" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("UserName") %></td>
                    <td><%# Server.HtmlEncode(Eval("Content").ToString()) %></td>
                    <td><%# Eval("PostTime") %></td>
                    <td><%# Eval("PostIP") %></td>
                    <td><%# getReply(Eval("Replier")) %></td>
                    <td><a href="sysnotepadedit.aspx?id=<%# Eval("ID") %>">回复</a>
                        <a href="sysnotepad.aspx?action=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

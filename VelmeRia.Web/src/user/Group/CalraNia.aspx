<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CalraNia.aspx.cs" Inherits="VelmeRia.Web.user.Group.CalraNia" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组话题</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a> | <a href="calrania.aspx">群组话题</a> | <a href="step1.aspx">创建群组</a></p>
        <h2 id="pagetitle" runat="server">我的群组里的话题</h2>
        <form id="form1" runat="server">
        <table class="topics">
            <tr><th>话题</th><th>群组</th><th>作者</th><th>回复</th><th>最后回复</th></tr>
            <asp:Repeater ID="Rpt_CalraNia" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# getIsTop(Eval("TopNum")) %><a href="GroupDiscussInfo.aspx?DisID=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Topic"))) %></a></td>
                        <td><a href="group.aspx?GroupID=<%# Eval("GroupID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("GroupName"))) %></a></td>
                        <td><%# getUserName(Eval("UserID")) %></td>
                        <td><%# Eval("Replys") %></td>
                        <td><%# getTime(Eval("LastPostTime"), Eval("ID")) %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        </form>
    </div>
</body>
</html>

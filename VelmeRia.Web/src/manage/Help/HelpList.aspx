<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HelpList.aspx.cs" Inherits="VelmeRia.Web.manage.Help.HelpList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">帮助列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>帮助列表 <a href="HelpAdd.aspx">添加帮助</a> <a href="HelpList.aspx?f=1">全部</a></h3>
    <p>编号：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>编号</th><th>标题</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("SN") %></td>
                    <td><a href="/help/index.aspx?a=<%# Server.UrlEncode(Eval("SN").ToString()) %>" target="_blank"><%# Eval("Title") %></a></td>
                    <td><a href="HelpEdit.aspx?ID=<%# Eval("ID") %>&amp;SN=<%# Server.UrlEncode(Eval("SN").ToString()) %>">修改</a>
                        <a href="HelpList.aspx?Type=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

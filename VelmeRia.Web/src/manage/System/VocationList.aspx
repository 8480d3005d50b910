<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VocationList.aspx.cs" Inherits="VelmeRia.Web.manage.System.VocationList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">行业管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>行业管理 <a href="VocationAdd.aspx?Flag=0">添加行业</a> <a href="VocationList.aspx?f=1">全部</a></h3>
    <p>行业名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>名称</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("Name") %></td>
                    <td><%# Eval("IsLock").ToString() == "0" ? "正常" : "锁定" %></td>
                    <td><a href="VocationAdd.aspx?Flag=1&amp;ID=<%# Eval("ID") %>&amp;Name=<%# Server.UrlEncode(Eval("Name").ToString()) %>">修改</a>
                        <a href="VocationList.aspx?Type=Lock&amp;value=<%# Eval("IsLock").ToString() == "0" ? 1 : 0 %>&amp;id=<%# Eval("ID") %>"><%# Eval("IsLock").ToString() == "0" ? "锁定" : "解锁" %></a>
                        <a href="VocationList.aspx?Type=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IntroList.aspx.cs" Inherits="VelmeRia.Web.manage.car.IntroList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>景点介绍</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>景点介绍 <a href="IntroAdd.aspx">添加</a></h3>
    <p>景点名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>景点</th><th>介绍</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_IntroList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("AreaName") %></td>
                    <td><%# Eval("Intro") %></td>
                    <td><a href="IntroEdit.aspx?id=<%# Eval("ID") %>">修改</a>
                        <a href="IntroList.aspx?action=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

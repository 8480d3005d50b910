<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SortList.aspx.cs" Inherits="VelmeRia.Web.manage.Movie.sortlist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">电影类别</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>电影类别 <a href="sortadd.aspx">添加类别</a></h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>类别</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_SortList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("SortName") %></td>
                    <td><a href="sortedit.aspx?id=<%# Eval("ID") %>">修改</a>
                        <a href="sortlist.aspx?action=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

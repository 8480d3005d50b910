<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adslist.aspx.cs" Inherits="VelmeRia.Web.manage.Ads.adslist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>广告列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>广告列表 <a href="adsadd.aspx">添加广告</a></h3>
    <p>关键字：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>关键字</th><th>内容</th><th>商家</th><th>展示次数</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_adslist" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("keyword") %></td>
                    <td><%# Eval("Content") %></td>
                    <td><%# Eval("ComPanyName") %></td>
                    <td><%# Eval("ViewTime") %></td>
                    <td><a href="adsedit.aspx?id=<%# Eval("ID") %>">修改</a>
                        <a href="adslist.aspx?action=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Propslist.aspx.cs" Inherits="VelmeRia.Web.manage.Props.Propslist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>道具列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>道具列表 <a href="PropsAdd.aspx">添加道具</a> <a href="Propslist.aspx?f=1">全部</a></h3>
    <p>道具名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>图片</th><th>道具</th><th>作用</th><th>积分</th><th><%= gName %></th><th>总数</th><th>已售</th><th>类型</th><th>数值</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><img src="/images/<%# Eval("Path") %>" alt="" width="40" /></td>
                    <td><%# Eval("PropsName") %></td>
                    <td><%# Eval("Role") %></td>
                    <td><%# Eval("Integral") %></td>
                    <td><%# Eval("Currency") %></td>
                    <td><%# Eval("Total") %></td>
                    <td><%# Eval("Sales") %></td>
                    <td><%# VelmeRia.BLL.User.Props.GetTypeName(Convert.ToInt32(Eval("Type"))) %></td>
                    <td><%# Eval("Pvalue") %></td>
                    <td><%# Eval("IsLock").ToString() == "False" ? "正常" : "锁定" %></td>
                    <td><a href="PropsEdit.aspx?ID=<%# Eval("ID") %>">修改</a>
                        <a href="Propslist.aspx?Type=Recommended&amp;value=<%# Eval("IsLock").ToString() == "False" ? 1 : 0 %>&amp;id=<%# Eval("ID") %>"><%# Eval("IsLock").ToString() == "False" ? "锁定" : "解锁" %></a>
                        <a href="Propslist.aspx?Type=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

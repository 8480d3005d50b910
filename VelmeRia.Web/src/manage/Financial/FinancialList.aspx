<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FinancialList.aspx.cs" Inherits="VelmeRia.Web.manage.Financial.FinancialList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>理财类别</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>理财类别 <a href="FinancialList.aspx?f=1">一级类别</a> <a href="FinancialType.aspx?r=0">添加一级类别</a> <a href="FinancialType.aspx?r=1">添加二级类别</a></h3>
    <p>类别名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>名称</th><th>收支</th><th>上级</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("ParentID").ToString() == "0" ? "<a href=\"FinancialList.aspx?Type=Child&amp;ID=" + Eval("ID") + "\">" + Eval("Name") + "</a>" : Eval("Name") %></td>
                    <td><%# Eval("Type").ToString() == "1" ? "收入" : "支出" %></td>
                    <td><%# Eval("ParentID") %></td>
                    <td><%# Eval("IsLock").ToString() == "0" ? "正常" : "锁定" %></td>
                    <td><a href="EditFinancialType.aspx?ID=<%# Eval("ID") %>">修改</a>
                        <a href="FinancialList.aspx?Type=Lock&amp;value=<%# Eval("IsLock").ToString() == "0" ? 1 : 0 %>&amp;id=<%# Eval("ID") %>"><%# Eval("IsLock").ToString() == "0" ? "锁定" : "解锁" %></a>
                        <a href="FinancialList.aspx?Type=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

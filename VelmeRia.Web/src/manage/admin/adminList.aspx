<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adminList.aspx.cs" Inherits="VelmeRia.Web.manage.admin.adminList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理员列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>管理员列表 <a href="adminEdit.aspx?Type=add">添加管理员</a></h3>
    <p>关键字：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>登录名</th><th>姓名</th><th>状态</th><th>登录次数</th><th>最后登录</th><th>最后登录IP</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("AdminID") %></td>
                    <td><%# Eval("LoginName") %></td>
                    <td><%# Eval("TrueName") %></td>
                    <td><%# Convert.ToInt32(Eval("State")) == 0 ? "正常" : "锁定" %></td>
                    <td><%# Eval("LoginTimes") %></td>
                    <td><%# Eval("LastLoginTime") %></td>
                    <td><%# Eval("LastLoginIP") %></td>
                    <td><a href="adminEdit.aspx?Type=edit&amp;r=<%# Eval("AdminID") %>">修改</a>
                        <a href="adminList.aspx?Type=Recommended&amp;flag=<%# Convert.ToInt32(Eval("State")) == 0 ? 1 : 0 %>&amp;id=<%# Eval("AdminID") %>"><%# Convert.ToInt32(Eval("State")) == 0 ? "锁定" : "解锁" %></a>
                        <a href="adminList.aspx?Type=del&amp;id=<%# Eval("AdminID") %>" onclick="return confirm('确定删除该管理员吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

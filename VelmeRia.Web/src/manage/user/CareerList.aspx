<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="careerlist.aspx.cs" Inherits="VelmeRia.Web.manage.user.CareerList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">会员工作信息</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>会员工作信息 <a href="CareerAdd.aspx?r=<%= Myid %>">添加</a> <a href="UserList.aspx">返回会员列表</a></h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>公司</th><th>描述</th><th>时间</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("Company") %></td>
                    <td><%# Eval("Description") %></td>
                    <td><%# Eval("JoinYear") %>-<%# Eval("JoinMonth") %> 至 <%# Convert.ToBoolean(Eval("IsStill")) ? "今" : Eval("LeaveYear") + "-" + Eval("LeaveMonth") %></td>
                    <td><a href="CareerEdit.aspx?r=<%# Eval("UserID") %>&amp;ID=<%# Eval("ID") %>">修改</a>
                        <a href="CareerList.aspx?r=<%# Eval("UserID") %>&amp;Type=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

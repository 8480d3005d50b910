<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FriendFinancial.aspx.cs" Inherits="VelmeRia.Web.user.Financial.FriendFinancial" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>好友的帐本</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="AccountList.aspx">我的流水帐</a> | <a href="UpdateAccount.aspx">记一笔</a> | <a href="FinancialTypeList.aspx">收支类别</a> | <a href="Financial.aspx?r=1">添加类别</a> | <a href="FamilyList.aspx">家庭成员</a> | <a href="AddUpdateFamily.aspx">添加成员</a> | <a href="FriendFinancial.aspx">好友的帐本</a></p>
        <h2>好友的流水帐</h2>
        <input type="hidden" id="txtYear" runat="server" /><input type="hidden" id="txtDay" runat="server" /><input type="hidden" id="txtID" runat="server" />
        <table border="1" cellpadding="4" style="border-collapse:collapse;">
            <tr><th>好友</th><th>日期</th><th>收支</th><th>收入</th><th>支出</th><th>类别</th><th>子类别</th><th>成员</th><th>备注</th></tr>
            <asp:Repeater ID="RptFamily" runat="server">
                <ItemTemplate>
                    <tr><td><a href="/user/Space/index.aspx?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a></td>
                        <td><%# Convert.ToDateTime(Eval("LogTime")).ToShortDateString() %></td><td><%# Eval("Name") %></td>
                        <td><%# Eval("Income") %></td><td><%# Eval("Expenditure") %></td>
                        <td><%# Eval("ExpenditureOne") %></td><td><%# Eval("ExpenditureTwo") %></td><td><%# Eval("FamilyName") %></td>
                        <td><%# Server.HtmlEncode(Eval("Note").ToString()) %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FinancialTypeList.aspx.cs" Inherits="VelmeRia.Web.user.Financial.FinancialTypeList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>收支类别</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="AccountList.aspx">我的流水帐</a> | <a href="UpdateAccount.aspx">记一笔</a> | <a href="FinancialTypeList.aspx">收支类别</a> | <a href="Financial.aspx?r=1">添加类别</a> | <a href="FamilyList.aspx">家庭成员</a> | <a href="AddUpdateFamily.aspx">添加成员</a> | <a href="FriendFinancial.aspx">好友的帐本</a></p>
        <h2>收支类别</h2>
        <input type="hidden" id="txtYear" runat="server" /><input type="hidden" id="txtDay" runat="server" /><input type="hidden" id="txtID" runat="server" />
        <table border="1" cellpadding="4" style="border-collapse:collapse;">
            <tr><th>名称</th><th>收支</th><th>锁定</th><th>子类</th><th>操作</th></tr>
            <asp:Repeater ID="Rpt_UserList" runat="server">
                <ItemTemplate>
                    <tr><td><%# Server.HtmlEncode(Eval("Name").ToString()) %></td><td><%# Eval("Type").ToString() == "1" ? "收入" : "支出" %></td>
                        <td><%# Eval("IsLock").ToString() == "1" ? "是" : "否" %></td>
                        <td><a href="FinancialTypeList.aspx?Type=Child&amp;ID=<%# Eval("ID") %>">子类别</a></td><td><%# Eval("Oper") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div id="DivPage" runat="server"></div>
    </div>
    <form id="oper" method="post" action="FinancialTypeList.aspx"><input type="hidden" name="Type" /><input type="hidden" name="id" /><input type="hidden" name="value" /></form>
    <script type="text/javascript">
        // 操作列的链接调用 del(id) / Lock(id, value)
        function post(t, id, v) { var f = document.getElementById('oper'); f.Type.value = t; f.id.value = id; f.value.value = v; f.submit(); }
        function del(id) { if (confirm('确定删除?')) post('del', id, 0); }
        function Lock(id, v) { post('Lock', id, v); }
    </script>
</body>
</html>

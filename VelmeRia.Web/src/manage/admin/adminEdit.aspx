<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adminEdit.aspx.cs" Inherits="VelmeRia.Web.manage.admin.adminEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>编辑管理员</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>编辑管理员 <a href="adminList.aspx">返回列表</a></h3>
    <table>
        <tr><td>登录名：</td><td><asp:TextBox ID="txtloginName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireName" runat="server" ControlToValidate="txtloginName" ErrorMessage="请输入登录名" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>姓名：</td><td><asp:TextBox ID="txtTrueName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredEmail" runat="server" ControlToValidate="txtTrueName" ErrorMessage="请输入姓名" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="txtPwd" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox> (修改时不填则不变)
            <input type="hidden" id="txthidPwd" runat="server" /></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

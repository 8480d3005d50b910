<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="modifypwd.aspx.cs" Inherits="VelmeRia.Web.manage.admin.modifypwd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">修改密码</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>修改密码</h3>
    <table>
        <tr><td>旧密码：</td><td><asp:TextBox ID="TxtOldPass" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtOldPass" ErrorMessage="请输入旧密码" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="TxtPassword" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtPassword" ErrorMessage="请输入新密码" CssClass="error" Display="Dynamic"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TxtPassword" ValidationExpression=".{6,20}" ErrorMessage="密码长度为6-20位" CssClass="error"></asp:RegularExpressionValidator></td></tr>
        <tr><td>确认密码：</td><td><asp:TextBox ID="TxtConfirm" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TxtConfirm" ErrorMessage="请再次输入新密码" CssClass="error" Display="Dynamic"></asp:RequiredFieldValidator>
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="TxtConfirm" ControlToCompare="TxtPassword" ErrorMessage="两次输入的密码不一致" CssClass="error"></asp:CompareValidator></td></tr>
        <tr><td></td><td><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

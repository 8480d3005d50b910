<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HelpEdit.aspx.cs" Inherits="VelmeRia.Web.manage.Help.HelpEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">修改帮助</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>修改帮助 <a href="HelpList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtUserID" runat="server" />
    <input type="hidden" id="txtID" runat="server" />
    <table>
        <tr><td>编号：</td><td><asp:TextBox ID="txtSN" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtSN" ErrorMessage="请输入编号" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>标题：</td><td><asp:TextBox ID="txtTitle" runat="server" MaxLength="100" Width="300"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireName" runat="server" ControlToValidate="txtTitle" ErrorMessage="请输入标题" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>内容：</td><td><textarea id="txtContent" runat="server" rows="10" cols="70"></textarea></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

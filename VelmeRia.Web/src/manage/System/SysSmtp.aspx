<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SysSmtp.aspx.cs" Inherits="VelmeRia.Web.manage.System.SysSmtp" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邮件服务器</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>邮件服务器设置</h3>
    <table>
        <tr><td>SMTP 服务器：</td><td><asp:TextBox ID="txtHost" runat="server"></asp:TextBox></td></tr>
        <tr><td>端口：</td><td><asp:TextBox ID="txtPort" runat="server"></asp:TextBox></td></tr>
        <tr><td>发件人地址：</td><td><asp:TextBox ID="txtFrom" runat="server"></asp:TextBox></td></tr>
        <tr><td>用户名：</td><td><asp:TextBox ID="txtUserName" runat="server"></asp:TextBox></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="txtPwd" runat="server"></asp:TextBox> (不填则不变)</td></tr>
        <tr><td>SSL (true/false)：</td><td><asp:TextBox ID="txtSSL" runat="server"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

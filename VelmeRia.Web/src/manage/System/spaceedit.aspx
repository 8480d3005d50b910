<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="spaceedit.aspx.cs" Inherits="VelmeRia.Web.manage.System.spaceedit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>空间模板</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>空间模板 <a href="space.aspx">返回列表</a></h3>
    <asp:HiddenField ID="ID" runat="server" Value="0" />
    <table>
        <tr><td>名称：</td><td><asp:TextBox ID="TName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>样式路径：</td><td><asp:TextBox ID="TPath" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td>预览图：</td><td><asp:TextBox ID="TPicture" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td>所需积分：</td><td><asp:TextBox ID="IPoint" runat="server">0</asp:TextBox></td></tr>
        <tr><td>所需金币：</td><td><asp:TextBox ID="GPoint" runat="server">0</asp:TextBox></td></tr>
        <tr><td>使用人数：</td><td><asp:TextBox ID="UserNumber" runat="server">0</asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

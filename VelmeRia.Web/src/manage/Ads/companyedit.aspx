<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="companyedit.aspx.cs" Inherits="VelmeRia.Web.manage.Ads.companyedit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改广告商</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>修改广告商 <a href="companylist.aspx">返回列表</a></h3>
    <asp:HiddenField ID="Hid_ID" runat="server" />
    <table>
        <tr><td>商家名称：</td><td><asp:TextBox ID="ComPanyName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireComPanyName" runat="server" ControlToValidate="ComPanyName" ErrorMessage="请输入商家名称" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="Tel" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>联系人：</td><td><asp:TextBox ID="Contact" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>地址：</td><td><asp:TextBox ID="Address" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>地区：</td><td><asp:DropDownList ID="Province" runat="server"></asp:DropDownList></td></tr>
        <tr><td>介绍：</td><td><asp:TextBox ID="Intro" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredIntro" runat="server" ControlToValidate="Intro" ErrorMessage="请输入介绍" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

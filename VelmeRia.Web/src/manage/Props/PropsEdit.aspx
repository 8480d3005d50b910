<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PropsEdit.aspx.cs" Inherits="VelmeRia.Web.manage.Props.PropsEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改道具</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <h3>修改道具 <a href="Propslist.aspx">返回列表</a></h3>
    <input type="hidden" id="txtUserID" runat="server" />
    <input type="hidden" id="txtPath" runat="server" />
    <table>
        <tr><td>道具名：</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入道具名" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>作用：</td><td><textarea id="txtRole" runat="server" rows="3" cols="50"></textarea></td></tr>
        <tr><td>积分：</td><td><asp:TextBox ID="txtIntegral" runat="server">0</asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtIntegral" ErrorMessage="请输入积分" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td><%= gName %>：</td><td><asp:TextBox ID="txtCurrency" runat="server">0</asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCurrency" ErrorMessage="请输入价格" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>总数：</td><td><asp:TextBox ID="txtTotal" runat="server">0</asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtTotal" ErrorMessage="请输入总数" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>类型：</td><td><select id="selType" runat="server"></select> 数值 <input type="text" id="Pvalue" runat="server" value="0" /></td></tr>
        <tr><td>图片：</td><td><input type="file" id="filePath" runat="server" /></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

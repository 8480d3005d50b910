<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IntroAdd.aspx.cs" Inherits="VelmeRia.Web.manage.car.IntroAdd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加景点介绍</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>添加景点介绍 <a href="IntroList.aspx">返回列表</a></h3>
    
    <table>
        <tr><td>景点名称：</td><td><asp:TextBox ID="AreaName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireAreaName" runat="server" ControlToValidate="AreaName" ErrorMessage="请输入景点名称" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>介绍：</td><td><asp:TextBox ID="Intro" runat="server" TextMode="MultiLine" Rows="8" Columns="60"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredIntro" runat="server" ControlToValidate="Intro" ErrorMessage="请输入介绍" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

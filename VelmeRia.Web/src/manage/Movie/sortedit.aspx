<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sortedit.aspx.cs" Inherits="VelmeRia.Web.manage.Movie.sortedit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">修改电影类别</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>修改电影类别 <a href="sortlist.aspx">返回列表</a></h3>
    <asp:HiddenField ID="HidID" runat="server" />
    <p>类别名称：<asp:TextBox ID="SortName" runat="server" MaxLength="50"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequireSortName" runat="server" ControlToValidate="SortName" ErrorMessage="请输入类别名称" CssClass="error"></asp:RequiredFieldValidator></p>
    <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>

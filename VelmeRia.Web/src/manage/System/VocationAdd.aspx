<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="VocationAdd.cs" Inherits="VelmeRia.Web.manage.System.VocationAdd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">行业</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3><%= Request.QueryString["Flag"] == "1" ? "修改行业" : "添加行业" %> <a href="VocationList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtID" runat="server" />
    <input type="hidden" id="txtFlag" runat="server" />
    <p>行业名称：<input type="text" id="txtVocationName" runat="server" maxlength="50" />
        <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>

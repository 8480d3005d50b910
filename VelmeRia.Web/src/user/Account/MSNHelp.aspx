<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MSNHelp.aspx.cs" Inherits="VelmeRia.Web.user.Account.MSNHelp" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">帮助</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <form id="form1" runat="server"><input type="hidden" id="txtType" runat="server" /></form>
        <h2><%= txtType.Value == "gtalk" ? "如何绑定 GTalk" : "如何绑定 MSN" %></h2>
        <p>在帐号设置中填入你的<%= txtType.Value == "gtalk" ? " GTalk (Gmail) " : " MSN " %>地址并保存，好友即可按此地址找到你。</p>
        <p><a href="MgSet.aspx">返回</a></p>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SysKeyWord.aspx.cs" Inherits="VelmeRia.Web.manage.System.SysKeyWord" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>系统设置</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <p><a href="SysKeyWord.aspx?type=0">过滤关键字</a> | <a href="SysKeyWord.aspx?type=1">注册禁用姓名</a> | <a href="SysKeyWord.aspx?type=2">注册开关</a></p>
    <h3><%= title %></h3>
    <% if (Request.QueryString["type"] == "0") { %>
    <p>多个关键字用 | 隔开：<br /><textarea id="txtKey" runat="server" rows="8" cols="80"></textarea></p>
    <% } else if (Request.QueryString["type"] == "1") { %>
    <p>多个姓名用 | 隔开：<br /><textarea id="txtName" runat="server" rows="8" cols="80"></textarea></p>
    <% } else if (Request.QueryString["type"] == "2") { %>
    <p><asp:RadioButtonList ID="radreg" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">开启会员注册</asp:ListItem>
            <asp:ListItem Value="0">关闭会员注册</asp:ListItem>
        </asp:RadioButtonList></p>
    <% } %>
    <% if (title != "") { %><p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p><% } %>
    </form>
</body>
</html>

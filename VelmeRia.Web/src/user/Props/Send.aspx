<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Send.aspx.cs" Inherits="VelmeRia.Web.user.Props.Send" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>充值<%= gName %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="PropsList.aspx">道具商店</a> | <a href="MyProps.aspx">我的道具</a> | <a href="Send.aspx">充值</a></p>
        <h2 id="pagetitle" runat="server">充值</h2>
        <span id="spanStr" runat="server"></span>
        <form id="form1" runat="server"></form>
        <h3>支付宝</h3>
        <form method="get" action="Send.aspx"><input type="hidden" name="Type" value="PayZ" />
            充值 <input type="text" name="Value" value="10" size="5" /> 元 (1 元 = 1 <%= gName %>) <input type="submit" value="去支付宝付款" /></form>
        <h3>网上银行</h3>
        <form method="get" action="SendWeb.aspx">
            充值 <input type="text" name="Value" value="10" size="5" /> 元 <input type="submit" value="去网上银行付款" /></form>
    </div>
</body>
</html>

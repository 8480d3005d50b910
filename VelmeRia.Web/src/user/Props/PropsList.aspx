<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PropsList.aspx.cs" Inherits="VelmeRia.Web.user.Props.PropsList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>道具商店</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="PropsList.aspx">道具商店</a> | <a href="MyProps.aspx">我的道具</a> | <a href="Send.aspx">充值</a> | <a href="/Inc/Ajax/showPoint.aspx">我的积分</a></p>
        <h2 id="pagetitle" runat="server">道具商店</h2>
        <form id="form1" runat="server"></form>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <div style="border-bottom:1px solid #ddd;padding:6px 0;">
                    <img src="/images/<%# Eval("Path") %>" width="48" height="48" alt="" style="float:left;margin-right:8px;" />
                    <p><b><%# Eval("PropsName") %></b> 积分 <%# Eval("Integral") %> / <%= gName %> <%# Eval("Currency") %>　库存 <%# Eval("Total") %>　已售 <%# Eval("Sales") %></p>
                    <p><%# Eval("Role") %></p>
                    <form method="post" action="PropsList.aspx" style="display:inline">
                        <input type="hidden" name="Type" value="buy" /><input type="hidden" name="PropsID" value="<%# Eval("ID") %>" />
                        <input type="hidden" name="integral" value="<%# Eval("Integral") %>" /><input type="hidden" name="flag" value="true" />
                        数量 <input type="text" name="num" value="1" size="3" /> <input type="submit" value="用积分购买" /></form>
                    <form method="post" action="PropsList.aspx" style="display:inline">
                        <input type="hidden" name="Type" value="buy" /><input type="hidden" name="PropsID" value="<%# Eval("ID") %>" />
                        <input type="hidden" name="integral" value="<%# Eval("Currency") %>" /><input type="hidden" name="flag" value="false" />
                        数量 <input type="text" name="num" value="1" size="3" /> <input type="submit" value="用<%= gName %>购买" /></form>
                    <div style="clear:both;"></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

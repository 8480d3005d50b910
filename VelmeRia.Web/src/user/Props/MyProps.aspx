<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MyProps.aspx.cs" Inherits="VelmeRia.Web.user.Props.MyProps" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的道具</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="PropsList.aspx">道具商店</a> | <a href="MyProps.aspx">我的道具</a> | <a href="Send.aspx">充值</a> | <a href="/Inc/Ajax/showPoint.aspx">我的积分</a></p>
        <h2 id="pagetitle" runat="server">我的道具</h2>
        <form id="form1" runat="server"></form>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <div class="myprops" style="border-bottom:1px solid #ddd;padding:6px 0;">
                    <img src="/images/<%# Eval("Path") %>" width="48" height="48" alt="" style="float:left;margin-right:8px;" />
                    <p><b><%# Eval("PropsName") %></b> 数量：<span class="total"><%# Eval("Total") %></span></p>
                    <p><%# Eval("Role") %></p>
                    <form method="post" action="MyProps.aspx" style="display:inline">
                        <input type="hidden" name="Type" value="Use" /><input type="hidden" name="PropsID" value="<%# Eval("PropsID") %>" /><input type="hidden" name="ProPsType" value="<%# Eval("Type") %>" />
                        对谁使用 <input type="text" name="UserName" size="10" /> (空为自己) <input type="submit" value="使用" /></form>
                    <form method="post" action="MyProps.aspx" style="display:inline">
                        <input type="hidden" name="Type" value="Give" /><input type="hidden" name="PropsID" value="<%# Eval("PropsID") %>" />
                        赠送给 <input type="text" name="UserName" size="10" /> 数量 <input type="text" name="num" value="1" size="3" /> <input type="submit" value="赠送" /></form>
                    <div style="clear:both;"></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="rank.aspx.cs" Inherits="VelmeRia.Web.user.buyfriend.rank" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">朋友买卖排行榜</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript" src="buyfriend.js"></script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">朋友买卖</a> | <a href="user.aspx?r=<%# UserID %>">我的页面</a> | <a href="rank.aspx">排行榜</a></p>
        <div id="opdialog" style="display:none;border:1px solid #999;padding:8px;background:#fff;"></div>
        <form id="form1" runat="server"></form>
        <p>排行：<a id="a0" runat="server">每日收益</a> | <a id="a1" runat="server">身价</a> | <a id="a2" runat="server">资产</a> | <a id="a3" runat="server">现金</a> | <a id="a4" runat="server">最近活跃</a></p>
        <p>范围：<a id="b0" runat="server">所有人</a> | <a id="b1" runat="server">好友</a> | <a id="b2" runat="server">同城</a>　
            性别：<a id="c0" runat="server">女</a> | <a id="c1" runat="server">男</a> | <a id="c2" runat="server">不限</a></p>
        <h2 id="h2title" runat="server"></h2>
        <p id="h2msg" runat="server">我的身价 <%# parsemoney(Myproperty.Worth) %>，资产 <%# parsemoney(Myproperty.Assets) %>，现金 <%# parsemoney(Myproperty.Cash) %></p>
        <table class="rank">
            <tr><th>名次</th><th>玩家</th><th>身份</th><th>每日收益</th><th>身价</th><th>资产</th><th>现金</th><th></th></tr>
            <asp:Repeater ID="rankdata" runat="server">
                <ItemTemplate>
                    <tr <%# iif((int)Eval("UserID") == UserID, "class=\"current\"", "") %>><td><%# Container.ItemIndex + 1 %></td>
                        <td><a href="user.aspx?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a></td>
                        <td><%# ParseSlave((int)Eval("Whos")) %></td>
                        <td><%# parsemoney(Eval("Profit")) %></td><td><%# parsemoney(Eval("Worth")) %></td><td><%# parsemoney(Eval("Assets")) %></td><td><%# parsemoney(Eval("Cash")) %></td>
                        <td><%# iif((int)Eval("UserID") == UserID || (int)Eval("Whos") == UserID, "", "<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"BuyFriend\" param=\"" + Eval("UserID") + "\">买下来</a>") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

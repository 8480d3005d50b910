<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="user.cs" Inherits="VelmeRia.Web.user.buyfriend.user" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">朋友买卖</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript" src="buyfriend.js"></script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">朋友买卖</a> | <a href="user.aspx?r=<%# UserID %>">我的页面</a> | <a href="rank.aspx">排行榜</a></p>
        <div id="opdialog" style="display:none;border:1px solid #999;padding:8px;background:#fff;"></div>
        <form id="form1" runat="server"></form>
        <div id="body" runat="server">
            <h2><%# HttpUtility.HtmlEncode(whos) %>的朋友买卖</h2>
            <div class="l_info"><img src="<%# GetHeadImage(r, 2) %>" alt="" />
                <p><a id="addfriend" runat="server"></a> | <a href="/user/letter/writeletter.aspx?userid=<%# r %>">发送私信</a></p></div>
            <div class="r_info">
                <p><span class="red boldfont"><%# HttpUtility.HtmlEncode(whos) %></span>(<%# ParseSlave(Myproperty.Whos) %>)<%# Myproperty.NickName == "" ? "" : "，昵称“" + HttpUtility.HtmlEncode(Myproperty.NickName) + "”" %></p>
                <p id="propinfo">身价：<span class="green"><%# parsemoney(Myproperty.Worth) %></span>　资产：<span class="green"><%# parsemoney(Myproperty.Assets) %></span>　现金：<span class="green"><%# parsemoney(Myproperty.Cash) %></span>　奴隶：<%# MySlaveCount %> 个</p>
                <div id="meop" runat="server"><%# r == UserID ? "" : "<a href=\"javascript:void(0)\" class=\"buybtn\" rel=\"op\" rev=\"BuyFriend\" param=\"" + r + "\">买下来</a>" %></div>
                <%# Myproperty.Whos == UserID ? "<p><a href=\"/Inc/Ajax/BuyFriend/BuyFriend.action.aspx?t=anfu&amp;uID=" + r + "\">安抚</a> | <a href=\"/Inc/Ajax/BuyFriend/BuyFriend.action.aspx?t=zhemo&amp;uID=" + r + "\">折磨</a></p>" : "" %>
            </div>
            <h3 id="hosttitle" runat="server">主人</h3>
            <p id="hostmsg" runat="server"><a href="user.aspx?r=<%# Hostproperty.UserID %>"><%# getUsername(Hostproperty.UserID) %></a></p>
            <h3><%# HttpUtility.HtmlEncode(whos) %>的奴隶</h3>
            <div id="noslave" runat="server"></div>
            <asp:Repeater ID="Myslave" runat="server">
                <ItemTemplate>
                    <p class="slave"><a href="user.aspx?r=<%# Eval("UserID") %>"><%# getUsername(Eval("UserID")) %></a> (<%# HttpUtility.HtmlEncode((string)Eval("NickName")) %>) 身价 <span class="green"><%# parsemoney(Eval("Worth")) %></span>
                        <a href="javascript:void(0)" class="buybtn" rel="op" rev="BuyFriend" param="<%# Eval("UserID") %>">买下来</a></p>
                </ItemTemplate>
            </asp:Repeater>
            <h3>动态</h3>
            <%= actionStr %>
            <h3>我的好友</h3>
            <asp:Repeater ID="myfriendsview" runat="server">
                <ItemTemplate>
                    <p class="friend"><a href="user.aspx?r=<%# Eval("UserID") %>"><%# getUsername(Eval("UserID")) %></a> (<%# ParseSlave((int)Eval("Whos")) %>) 身价 <span class="green"><%# parsemoney(Eval("Worth")) %></span></p>
                </ItemTemplate>
            </asp:Repeater>
        </div>
    </div>
</body>
</html>

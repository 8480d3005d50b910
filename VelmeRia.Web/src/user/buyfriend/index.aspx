<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="VelmeRia.Web.user.buyfriend.index" %>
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
        <div id="nojoin" runat="server" visible="<%# Myproperty.UserID == 0 %>">
            <form id="form1" runat="server">
                <p>你还没有加入朋友买卖。加入后可以买卖好友做奴隶，赚取现金。</p>
                <p><input type="submit" id="joingame" runat="server" value="加入游戏" onserverclick="joingame_ServerClick" /></p>
            </form>
        </div>
        <div id="body" runat="server" visible="<%# Myproperty.UserID != 0 %>">
            <h3>我的财产</h3>
            <p id="myinfo">身价：<span class="green"><%# parsemoney(Myproperty.Worth) %></span>　资产：<span class="green"><%# parsemoney(Myproperty.Assets) %></span>　现金：<span class="green"><%# parsemoney(MyCash) %></span>　积分：<%# MyIntegral %>　奴隶：<%# MySlaveCount %> 个</p>
            <form method="post" action="/Inc/Ajax/BuyFriend/op.aspx?action=IntegralToCash">积分换现金：<input type="text" name="num" size="6" /> <input type="submit" value="兑换" /></form>
            <form method="post" action="/Inc/Ajax/BuyFriend/op.aspx?action=CashToIntegral">现金换积分：<input type="text" name="num" size="6" /> <input type="submit" value="兑换" /></form>
            <h3 id="hosttitle" runat="server">我的主人</h3>
            <p id="hostmsg" runat="server"><a href="user.aspx?r=<%# Hostproperty.UserID %>"><%# getUsername(Hostproperty.UserID) %></a> 买下了你，叫你“<%# HttpUtility.HtmlEncode(Myproperty.NickName) %>”</p>
            <h3>我的奴隶</h3>
            <div id="noslave" runat="server"></div>
            <asp:Repeater ID="Myslave" runat="server">
                <ItemTemplate>
                    <p class="slave"><a href="user.aspx?r=<%# Eval("UserID") %>"><%# getUsername(Eval("UserID")) %></a> (<%# HttpUtility.HtmlEncode((string)Eval("NickName")) %>) 身价 <span class="green"><%# parsemoney(Eval("Worth")) %></span>
                        <a href="javascript:void(0)" class="buybtn" rel="op" rev="ToFree" param="<%# Eval("UserID") %>,<%# getUsername(Eval("UserID")) %>">释放</a>
                        <a href="javascript:void(0)" class="buybtn" rel="op" rev="Discount" param="<%# Eval("UserID") %>">打折处理</a>
                        <a href="javascript:void(0)" class="buybtn" rel="op" rev="ChangeName" param="<%# Eval("UserID") %>">更改昵称</a></p>
                </ItemTemplate>
            </asp:Repeater>
            <h3>随机看看</h3>
            <div id="randomuser" runat="server">
                <div id="randbox">
                    <div class="l_info"><a href="user.aspx?r=<%# Randinfo.UserID %>"><img src="<%# GetHeadImage(Randinfo.UserID, 2) %>" alt="" /></a></div>
                    <div class="r_info">
                        <p><span class="red boldfont"><%# getUsername(Randinfo.UserID) %></span>(<%# ParseSlave(Randinfo.Whos) %>)</p>
                        <p>身价：<span class="green"><%# parsemoney(Randinfo.Worth) %></span>　资产：<span class="green"><%# parsemoney(Randinfo.Assets) %></span>　现金：<span class="green"><%# parsemoney(Randinfo.Cash) %></span></p>
                        <div id="meop" runat="server"><a href="javascript:void(0)" class="buybtn" rel="op" rev="BuyFriend" param="<%# Randinfo.UserID %>">买下来</a>&nbsp;&nbsp;<a href="javascript:void(0)" class="buybtn" rel="op" param="<%# Randinfo.UserID %>" rev="GetRandomFriend">换一个</a></div>
                    </div>
                </div>
            </div>
            <h3>我的好友</h3>
            <asp:Repeater ID="myfriendsview" runat="server">
                <ItemTemplate>
                    <p class="friend"><a href="user.aspx?r=<%# Eval("UserID") %>"><%# getUsername(Eval("UserID")) %></a> (<%# ParseSlave((int)Eval("Whos")) %>) 身价 <span class="green"><%# parsemoney(Eval("Worth")) %></span>
                        <a href="javascript:void(0)" class="buybtn" rel="op" rev="BuyFriend" param="<%# Eval("UserID") %>">买下来</a></p>
                </ItemTemplate>
            </asp:Repeater>
            <h3>曾经的奴隶</h3>
            <asp:Repeater ID="boughtFriend" runat="server">
                <ItemTemplate><a href="user.aspx?r=<%# Eval("UserID") %>"><%# getUsername(Eval("UserID")) %></a> (<%# ParseSlave((int)Eval("Whos")) %>) </ItemTemplate>
            </asp:Repeater>
            <h3>今天的动态</h3>
            <ul class="dynamicserf">
            <asp:Repeater ID="Actions" runat="server"><ItemTemplate><%# Eval("ActionStr") %></ItemTemplate></asp:Repeater>
            </ul>
            <h3>昨天的动态</h3>
            <ul class="dynamicserf">
            <asp:Repeater ID="Actions1" runat="server"><ItemTemplate><%# Eval("ActionStr") %></ItemTemplate></asp:Repeater>
            </ul>
        </div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="newvote.aspx.cs" Inherits="VelmeRia.Web.user.vote.newvote" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>好友的投票</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="votes.aspx">我的投票</a> | <a href="newvote.aspx">好友的投票</a> | <a href="hotvote.aspx">热门投票</a> | <a href="fnvote.aspx">朋友们的投票</a> | <a href="voteadd.aspx">发起投票</a></p>
        <h2 id="pagetitle" runat="server">好友的最新投票</h2>
        <form id="form1" runat="server">
            <asp:Repeater ID="Rpt_newvote" runat="server">
                <ItemTemplate>
                    <div class="vote">
                        <h4><a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></h4>
                        <p><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a> 发起，参与 <%# Eval("JCnt") %> 人</p>
                        <%# getIntro(Eval("Intro")) %>
                        <p><%# getOption(Eval("ID"), Eval("Mode")) %></p>
                        <p><a href="vote.aspx?r=<%# Eval("ID") %>&amp;t=v">去投票</a></p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </form>
        <div id="divPage" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="votes.aspx.cs" Inherits="VelmeRia.Web.user.vote.votes" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的投票</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function tovote(id) {
            var o = [], c = document.getElementById('Comm_' + id), els = document.getElementsByTagName('input');
            for (var i = 0; i < els.length; i++) if ((els[i].name == 'Option_' + id || els[i].name == 'r[' + id + ']') && els[i].checked) o.push(els[i].value);
            var comm = c && c.value != '说说你的看法吧...' ? c.value : '';
            var x = new XMLHttpRequest(); x.open('GET', '/Inc/Ajax/Vote.aspx?t=tovote&id=' + id + '&option=' + o.join(',') + '&comm=' + encodeURIComponent(comm), true);
            x.onload = function () { var t = x.responseText; document.getElementById('vote_' + id).innerHTML = t.substring(t.indexOf('|') + 1); }; x.send();
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="votes.aspx">我的投票</a> | <a href="newvote.aspx">好友的投票</a> | <a href="hotvote.aspx">热门投票</a> | <a href="fnvote.aspx">朋友们的投票</a> | <a href="voteadd.aspx">发起投票</a></p>
        <h2 id="pagetitle" runat="server">投票</h2>
        <form id="form1" runat="server">
        <div id="myaddvote10" runat="server" visible="false">
            <h3><asp:Literal ID="username" runat="server" />发起的投票 (<asp:Literal ID="myaddCnt" runat="server" />)</h3>
            <asp:Repeater ID="Rpt_myaddvote" runat="server">
                <ItemTemplate>
                    <div class="vote" id="vote_<%# Eval("ID") %>">
                        <h4><a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></h4>
                        <p>参与 <%# Eval("JCnt") %> 人</p>
                        <%# getIntro(Eval("Intro")) %>
                        <%# getOption(Eval("ID"), Eval("Mode")) %><%# btn %>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <p id="moreavote" runat="server" visible="false"><a href="votes.aspx?t=a&amp;r=<%# userid %>">更多</a></p>
            <div id="divPage" runat="server" visible="false"></div>
        </div>
        <div id="myjoinvote10" runat="server" visible="false">
            <h3>参与的投票</h3>
            <asp:Repeater ID="Rpt_myjoinvote" runat="server">
                <ItemTemplate>
                    <div class="vote" id="vote_<%# Eval("ID") %>">
                        <h4><a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></h4>
                        <p><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a> 发起，参与 <%# Eval("JCnt") %> 人</p>
                        <%# getOption(Eval("ID")) %>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <p id="morejvote" runat="server" visible="false"><a href="votes.aspx?t=j&amp;r=<%# userid %>">更多</a></p>
            <div id="divPage1" runat="server" visible="false"></div>
        </div>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="fnvote.aspx.cs" Inherits="VelmeRia.Web.user.vote.fnvote" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>朋友们的投票</title>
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
        <h2 id="pagetitle" runat="server">朋友们的投票</h2>
        <form id="form1" runat="server">
            <h3>朋友新发起的投票</h3>
            <asp:Repeater ID="Rpt_fnvote" runat="server">
                <ItemTemplate>
                    <div class="vote" id="vote_<%# Eval("ID") %>">
                        <h4><a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></h4>
                        <p><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a> 发起，参与 <%# Eval("JCnt") %> 人</p>
                        <p><%# getOption(Eval("ID"), Eval("Mode")) %></p>
                        <p><textarea id="Comm_<%# Eval("ID") %>" rows="2" cols="40"></textarea> <input type="button" value="投票" onclick="tovote(<%# Eval("ID") %>);" /></p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <h3>朋友们参与的投票</h3>
            <ul>
                <asp:Repeater ID="Rpt_fjoinvote" runat="server">
                    <ItemTemplate><li><a href="/user/space/?r=<%# Eval("FriendID") %>"><%# Eval("FriendName") %></a> 参与了 <a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
            <h3>热门投票</h3>
            <ul>
                <asp:Repeater ID="Rpt_hotvote" runat="server">
                    <ItemTemplate><li><a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a> (<%# Eval("JCnt") %> 人参与)</li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </form>
    </div>
</body>
</html>

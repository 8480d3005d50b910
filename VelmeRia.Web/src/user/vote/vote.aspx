<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="vote.aspx.cs" Inherits="VelmeRia.Web.user.vote.vote" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>投票</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <style type="text/css">.voteplan { width: 200px; height: 8px; background: #eee; float: left; margin: 5px; } .plan { height: 8px; background: #69c; } .voteinfo, .number { float: left; } .myclear { clear: both; }</style>
    <script type="text/javascript">
        function ajax(url, fn) { var x = new XMLHttpRequest(); x.open('GET', '/Inc/Ajax/Vote.aspx?' + url, true); x.onload = function () { fn(x.responseText); }; x.send(); }
        function Confirm(a, msg, title, fn) { if (confirm(msg.replace(/<[^>]*>/g, ''))) fn(); }
        function tovote(id) {
            var o = [], c = document.getElementById('Comm_' + id), els = document.getElementsByTagName('input');
            for (var i = 0; i < els.length; i++) if ((els[i].name == 'Option_' + id || els[i].name == 'r[' + id + ']') && els[i].checked) o.push(els[i].value);
            var comm = c && c.value != '说说你的看法吧...' ? c.value : '';
            ajax('t=tovote&id=' + id + '&option=' + o.join(',') + '&comm=' + encodeURIComponent(comm), function (t) { document.getElementById('vote_' + id).innerHTML = t.substring(t.indexOf('|') + 1); });
        }
        function delvote(id, uid) { ajax('t=delvote&id=' + id, function () { location.href = 'votes.aspx'; }); }
        function showReply(pid, vid) {
            ajax('t=replylist&id=' + vid + '&pid=' + pid, function (t) {
                document.getElementById('reply_' + pid).innerHTML = t + '<input type="text" id="re_' + pid + '" /> <input type="button" value="回复" onclick="goreply(' + pid + ',' + vid + ')" />';
            });
        }
        function goreply(pid, vid) { ajax('t=goreply&id=' + vid + '&pid=' + pid + '&comm=' + encodeURIComponent(document.getElementById('re_' + pid).value), function () { showReply(pid, vid); }); }
        function delvreply(id) { ajax('t=delreply&id=' + id, function () { var s = document.getElementById('sapnreply_' + id); s.parentNode.removeChild(s); }); }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="votes.aspx">我的投票</a> | <a href="newvote.aspx">好友的投票</a> | <a href="hotvote.aspx">热门投票</a> | <a href="fnvote.aspx">朋友们的投票</a> | <a href="voteadd.aspx">发起投票</a></p>
        <form id="form1" runat="server">
        <h2 id="pagetitle" runat="server"><asp:Literal ID="Title" runat="server" /></h2>
        <p><a href="/user/space/?r=<%# userid %>"><%# Server.HtmlEncode(username) %></a> 发起于 <asp:Literal ID="AddTime" runat="server" /><%# del %></p>
        <p>参与 <span class="jcnt"><%# jcnt %></span> 人，投票 <span class="vcnt"><%# vcnt %></span> 人</p>
        <%# intro %>
        <%# voteharf %>
        <div id="govote" runat="server" visible="false">
            <div id="vote_<%# r %>">
                <p><%# option %></p>
                <p><textarea id="Comm_<%# r %>" rows="3" cols="50" onfocus="if(this.value=='说说你的看法吧...'){this.value='';}"><%# mycomm %></textarea></p>
                <p><input type="button" value="投票" onclick="tovote(<%# r %>);" /></p>
            </div>
        </div>
        <div id="result" runat="server" visible="false">
            <h3>投票结果</h3>
            <div class="results"><%# option %></div>
            <%# answer %>
            <div id="myvoteinfo" runat="server" visible="false">
                <p>我的看法：<%# comm %> <a href="javascript:showReply(<%# pid %>,<%# r %>);">回复<%# rcnt %></a></p>
                <div id="reply_<%# pid %>"></div>
            </div>
        </div>
        <div id="lefter" runat="server" visible="false">
            <h3>好友的投票</h3>
            <ul>
                <asp:Repeater ID="Rpt_friendvote" runat="server">
                    <ItemTemplate>
                        <li><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a> “<%# Server.HtmlEncode(Convert.ToString(Eval("Content"))) %>”
                            <a href="javascript:showReply(<%# Eval("PID") %>,<%# Eval("VoteID") %>);">回复<%# getReplyCnt(Eval("VoteID"), Eval("UserID"), Eval("PID")) %></a>
                            <div id="reply_<%# Eval("PID") %>"></div></li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
            <h3>其他人的投票</h3>
            <ul>
                <asp:Repeater ID="Rpt_otherdvote" runat="server">
                    <ItemTemplate>
                        <li><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a> “<%# Server.HtmlEncode(Convert.ToString(Eval("Content"))) %>”
                            <a href="javascript:showReply(<%# Eval("PID") %>,<%# Eval("VoteID") %>);">回复<%# getReplyCnt(Eval("VoteID"), Eval("UserID"), Eval("PID")) %></a>
                            <div id="reply_<%# Eval("PID") %>"></div></li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
        <div id="righter" runat="server" visible="false">
            <h3><%# Server.HtmlEncode(username) %> 的其他投票</h3>
            <ul>
                <asp:Repeater ID="Rpt_uservote" runat="server">
                    <ItemTemplate><li><a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
            <h3>朋友们参与的投票</h3>
            <ul>
                <asp:Repeater ID="Rpt_fjoinvote" runat="server">
                    <ItemTemplate><li><a href="/user/space/?r=<%# Eval("FriendID") %>"><%# Eval("FriendName") %></a> 参与了 <a href="vote.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a></li></ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="VelmeRia.Web.user.game.index" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>小游戏</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 分类链接调用 showchild(id); 游戏窗口 (/Inc/Ajax/player.aspx 的输出) 调用 closediv($('game_idwindow'))
        function $(id) { return document.getElementById(id); }
        function showchild(id) { location.href = 'index.aspx?q=' + id; }
        function closediv(d) { d.innerHTML = ''; }
        function play(id) {
            var x = new XMLHttpRequest();
            x.open('GET', '/Inc/Ajax/player.aspx?ID=' + id, true);
            x.onreadystatechange = function () { if (x.readyState == 4) $('game_idwindow').innerHTML = x.responseText; };
            x.send(null);
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">所有游戏</a></p>
        <h2 id="pagetitle" runat="server">小游戏</h2>
        <p>分类：<span id="gameDiv" runat="server"></span></p>
        <form method="get" action="index.aspx">游戏名 <input type="text" name="s" /> <input type="submit" value="搜索" /></form>
        <div id="game_idwindow"></div>
        <ul>
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <li><a href="javascript:play(<%# Eval("ID") %>)"><%# Eval("flashname") %></a> <%# Eval("ClassName") %>
                        (<a href="/Inc/Ajax/player.aspx?ID=<%# Eval("ID") %>">打开</a>)</li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

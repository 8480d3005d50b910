<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_default.aspx.cs" Inherits="VelmeRia.Web.user._default" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的首页</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function get(url, id) {
            var x = new XMLHttpRequest();
            x.open('GET', url, true);
            x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) document.getElementById(id).innerHTML = x.responseText; };
            x.send(null);
        }
        function GotoSearch() { location.href = '/user/friend/search.aspx?a=name&f=' + encodeURIComponent(document.getElementsByName('f')[0].value); return false; }
        function $(id) { return document.getElementById(id); }
        function closediv(div) { div.style.display = 'none'; }
        function showPoint() { $('point_idwindow').style.display = ''; get('/Inc/Ajax/showPoint.aspx', 'point_idwindow'); }
        function showPointHistory(page, s, e) {
            $('div_pointhisty').style.display = '';
            get('/Inc/Ajax/showPoint.aspx?type=1&page=' + page + '&sTime=' + encodeURIComponent(s) + '&eTime=' + encodeURIComponent(e), 'div_pointhisty');
        }
        // 回复招呼: 把对方的招呼转为自己向对方打的招呼
        function UserOperate(name, uid) {
            get('/user/pokeCommonality.aspx?action=repoke&fId=' + uid + '&uid=<%= UserID %>', 'pokemsg');
            document.getElementById('umessage_' + uid).innerHTML = '已回复 ' + decodeURIComponent(name);
        }
        // 忽略招呼
        function CloseOperate(fid, uid, li) {
            get('/user/pokeCommonality.aspx?action=clear&fid=' + fid + '&uid=' + uid, 'pokemsg');
            document.getElementById(li).style.display = 'none';
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">我的首页</h2>
        <p><%= Server.HtmlEncode(UserName) %> | <a href="/user/Space/index.aspx">我的主页</a> | <a href="/user/Space/UserBase.aspx">编辑资料</a> | <a href="/user/Account/AccountSet.aspx">帐号设置</a>
            | <a href="/user/Letter/Inbox.aspx">站内信<span id="lettercount"></span></a> | <a href="/user/Space/FeedList.aspx">好友动态</a> | <a href="javascript:showPoint()">我的积分</a> | <a href="/user/Notepad.aspx">记事本</a> | <a href="/user/logout.aspx">退出</a></p>
        <div id="point_idwindow" style="display:none;border:1px solid #ccc;padding:8px;"></div>
        <div style="float:left;width:200px;" id="leftmenu"></div>
        <div style="float:right;width:260px;">
            <div id="noti"></div>
            <div id="poke" runat="server"></div>
            <span id="pokemsg" style="display:none;"></span>
            <%= birthdaylist() %>
            <h3 id="v1" runat="server">谁来看过我</h3>
            <ul id="visitor_show" runat="server"></ul>
            <h3 id="v2" runat="server">我去看过谁</h3>
            <ul id="visit_show" runat="server"></ul>
            <h3>同城的人</h3>
            <div id="cityFriend" runat="server"></div>
            <h3>可能认识的人</h3>
            <div id="meetFriend" runat="server"></div>
            <h3>推荐会员</h3>
            <ul id="RecUser" runat="server"></ul>
        </div>
        <div style="margin:0 280px 0 220px;">
            <h3>好友动态</h3>
            <div id="LoadUserLog" runat="server"></div>
        </div>
    </div>
    <script type="text/javascript">
        get('/Inc/Ajax/left.aspx', 'leftmenu');
        get('/Inc/Ajax/NotiAjax.aspx', 'noti');
        get('/Inc/Ajax/GetLetterCount.aspx?Action=getCount', 'lettercount');
    </script>
</body>
</html>

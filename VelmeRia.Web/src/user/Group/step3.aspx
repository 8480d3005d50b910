<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupAddStep3.aspx.cs" Inherits="VelmeRia.Web.user.Group.GroupAddStep3" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邀请好友加入群组</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <style type="text/css">#div_Suc, #div_Error { display: block !important; }</style>
    <script type="text/javascript">
        function GroupAddMber(id, name) {
            var h = document.getElementById('Hid_FriendID'), v = h.value.replace(id + '|', '');
            h.value = document.querySelector('#l' + id + ' input').checked ? v + id + '|' : v;
        }
        function Confirm(a, msg, title, fn) { if (confirm(msg.replace(/<[^>]*>/g, ''))) fn(); }
        function ajax(url, fn) { var x = new XMLHttpRequest(); x.open('GET', url, true); x.onload = function () { fn(x.responseText); }; x.send(); }
        var grade = 0;
        function getGroupMemPage(page, g, groupid) {
            grade = g;
            ajax('/Inc/Ajax/GroupMemberList.aspx?Grade=' + g + '&GroupID=' + groupid + '&page=' + page, function (t) { document.getElementById('MemberList').innerHTML = t; });
        }
        function GroupStartOp(type, groupid, userid) {
            ajax('/Inc/Ajax/DelGroupMemAjax.aspx?Type=' + type + '&groupid=' + groupid + '&userid=' + userid, function () { getGroupMemPage(1, grade, groupid); });
        }
        window.onload = function () { getGroupMemPage(1, 0, document.getElementById('Hid_GroupID').value); };
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a></p>
        <h2 id="pagetitle" runat="server">邀请好友加入：<span id="H2_GroupName" runat="server"></span></h2>
        <ul>
            <li id="Li_Step1" runat="server">第一步：群组信息</li>
            <li id="Li_Step2" runat="server">第二步：群组头像</li>
            <li id="Li_Step3" runat="server">第三步：群组成员</li>
            <li id="Li_Step4" runat="server">完成</li>
        </ul>
        <div id="div_Suc" runat="server"></div>
        <div id="div_Error" runat="server" class="error"></div>
        <h3>群组成员</h3>
        <p><a href="javascript:getGroupMemPage(1,0,document.getElementById('Hid_GroupID').value);">成员</a> |
            <a href="javascript:getGroupMemPage(1,2,document.getElementById('Hid_GroupID').value);">管理员</a> |
            <a href="javascript:getGroupMemPage(1,1,document.getElementById('Hid_GroupID').value);">已邀请</a></p>
        <ul id="MemberList"></ul>
        <form id="form1" runat="server">
            <h3>邀请好友</h3>
            <div id="FriendList" runat="server"></div>
            <p>附言：<br /><textarea id="msg" runat="server" rows="4" cols="50"></textarea></p>
            <asp:HiddenField ID="Hid_GroupID" runat="server" />
            <asp:HiddenField ID="Hid_FriendID" runat="server" />
            <p><input type="submit" id="Button1" runat="server" value="发送邀请" onserverclick="Button1_ServerClick" /></p>
        </form>
    </div>
</body>
</html>

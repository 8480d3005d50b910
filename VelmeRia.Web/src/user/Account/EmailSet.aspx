<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EmailSet.aspx.cs" Inherits="VelmeRia.Web.user.Account.EmailSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邮件通知设置</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">邮件通知设置</h2>
        <p><a href="/user/Account/AccountSet.aspx">帐号</a> | <a href="/user/Account/EmailSet.aspx">邮件通知</a> | <a href="/user/Account/MgSet.aspx">MSN/GTalk</a> | <a href="/user/Account/MobileSet.aspx">手机</a> | <a href="/user/Account/NetSet.aspx">我的网络</a> | <a href="/user/privacy/privacy.aspx">隐私</a> | <a href="/user/default.aspx">首页</a></p>
        <p>有以下事情时给我发邮件：</p>
        <table>
            <tr><td>同意成为好友</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="1" />
                <label><input type="radio" id="radYes0" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo0" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>评论了日志</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="2" />
                <label><input type="radio" id="radYes1" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo1" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>确认好友描述</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="3" />
                <label><input type="radio" id="radYes2" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo2" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>在照片中圈了自己</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="4" />
                <label><input type="radio" id="radYes3" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo3" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>在照片中把你圈了出来</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="5" />
                <label><input type="radio" id="radYes4" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo4" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>留言板留言</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="6" />
                <label><input type="radio" id="radYes5" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo5" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>评论了相片</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="7" />
                <label><input type="radio" id="radYes6" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo6" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>设置成群管理员</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="8" />
                <label><input type="radio" id="radYes7" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo7" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>评论了心情日记</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="9" />
                <label><input type="radio" id="radYes8" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo8" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>回复了群组主题</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="10" />
                <label><input type="radio" id="radYes9" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo9" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>赠送道具</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="11" />
                <label><input type="radio" id="radYes10" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo10" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>买卖好友</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="12" />
                <label><input type="radio" id="radYes11" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo11" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>参与了投票</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="13" />
                <label><input type="radio" id="radYes12" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo12" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>通知项14</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="14" />
                <label><input type="radio" id="radYes13" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo13" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>通知项15</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="15" />
                <label><input type="radio" id="radYes14" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo14" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>通知项16</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="16" />
                <label><input type="radio" id="radYes15" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo15" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>通知项17</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="17" />
                <label><input type="radio" id="radYes16" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo16" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>通知项18</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="18" />
                <label><input type="radio" id="radYes17" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo17" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>通知项19</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="19" />
                <label><input type="radio" id="radYes18" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo18" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
            <tr><td>通知项20</td><td><form method="post" action="EmailSet.aspx"><input type="hidden" name="Type" value="Save" /><input type="hidden" name="ItemId" value="20" />
                <label><input type="radio" id="radYes19" runat="server" name="Announce" value="1" />是</label> <label><input type="radio" id="radNo19" runat="server" name="Announce" value="0" />否</label> <input type="submit" value="保存" /></form></td></tr>
        </table>
    </div>
</body>
</html>

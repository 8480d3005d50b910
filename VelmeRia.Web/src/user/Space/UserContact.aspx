<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="VelmeRia.Web.user.Space.UserContact" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>联系方式</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">联系方式</h2>
        <p><a href="UserBase.aspx">基本资料</a> | <a href="UserContact.aspx">联系方式</a> | <a href="EducationInfo.aspx">教育</a> | <a href="UserCareer.aspx">工作</a> | <a href="UserLove.aspx">兴趣</a> | <a href="UserHeadPhoto.aspx">头像</a> | <a href="/user/default.aspx">首页</a></p>
        <%= GetDivStr %>
        <p>Email：<span id="spanEmail" runat="server"></span> <span id="spEmail" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="EmailPrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></p>
        <form id="from1" runat="server">
            <input type="hidden" name="Type" value="Edit" />
            <table>
                <tr><td>MSN：</td><td><input type="text" id="msn" runat="server" /></td></tr>
                <tr><td>GTalk：</td><td><input type="text" id="gtalk" runat="server" /></td></tr>
                <tr><td>QQ：</td><td><input type="text" id="qq" runat="server" /></td></tr>
                <tr><td>Skype：</td><td><input type="text" id="skype" runat="server" /></td></tr>
                <tr><td>手机：</td><td><input type="text" id="mobile" runat="server" /></td></tr>
                <tr><td>电话：</td><td><input type="text" id="landphone" runat="server" /></td></tr>
                <tr><td>地址：</td><td><input type="text" id="address" runat="server" /></td></tr>
                <tr><td>网站：</td><td><input type="text" id="website" runat="server" /></td></tr>
            </table>
            <p><input type="submit" value="保存" /></p>
        </form>
        <h3>谁可以看到</h3>
        <table>
            <tr><td>MSN：</td><td><span id="spMsn" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="MSNPrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
            <tr><td>GTalk：</td><td><span id="spGtalk" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="GTalkPrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
            <tr><td>QQ：</td><td><span id="spqq" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="QQPrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
            <tr><td>Skype：</td><td><span id="spSkype" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="SkypePrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
            <tr><td>手机：</td><td><span id="spMobile" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="MobilePrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
            <tr><td>电话：</td><td><span id="spLandphone" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="TelPrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
            <tr><td>地址：</td><td><span id="spAddress" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="AddrPrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
            <tr><td>网站：</td><td><span id="spWebsite" runat="server"></span> <form method="post" action="UserContact.aspx" style="display:inline"><input type="hidden" name="Type" value="Privacy" /><input type="hidden" name="strName" value="WebSitePrivacy" /><select name="Privacy"><option value="0">全站用户可见</option><option value="1">相同网络用户及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select> <input type="submit" value="设置" /></form></td></tr>
        </table>
    </div>
</body>
</html>

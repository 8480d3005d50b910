<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserBasicPrivacy.aspx.cs" Inherits="VelmeRia.Web.manage.user.UserBasicPrivacy" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">联系方式可见度</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>会员联系方式可见度 <a href="UserList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtUserID" runat="server" />
    <table>
        <tr><td>手机：</td><td><select id="selMobile" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>Email：</td><td><select id="selEmail" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>MSN：</td><td><select id="selMSN" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>GTalk：</td><td><select id="selGTalk" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>QQ：</td><td><select id="selQQ" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>Skype：</td><td><select id="selSkype" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>电话：</td><td><select id="selTel" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>地址：</td><td><select id="selAddress" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td>个人主页：</td><td><select id="selHttp" runat="server"><option value="0">所有人可见</option><option value="1">同网络及好友可见</option><option value="2">仅好友可见</option><option value="3">仅自己可见</option></select></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

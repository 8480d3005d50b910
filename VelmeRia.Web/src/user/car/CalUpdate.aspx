<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atccaltitle-update.aspx.cs" Inherits="VelmeRia.Web.user.car.CalUpdate" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改日程</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">修改日程</h2>
        <form id="form1" runat="server">
            <p>日程名称：<input type="text" id="name" runat="server" maxlength="200" /> <asp:RequiredFieldValidator ID="vvalidator1" runat="server" ControlToValidate="name" ErrorMessage="请填写日程名称" Display="Dynamic"></asp:RequiredFieldValidator></p>
            <p>日程介绍：<br /><textarea id="desc" runat="server" rows="4" cols="50"></textarea></p>
            <p>住宿：<br /><textarea id="sleep" runat="server" rows="2" cols="50"></textarea></p>
            <p>饮食：<br /><textarea id="food" runat="server" rows="2" cols="50"></textarea></p>
            <p>交通：<br /><textarea id="tr" runat="server" rows="2" cols="50"></textarea></p>
            <p>景点：<br /><textarea id="trs" runat="server" rows="2" cols="50"></textarea></p>
            <p>地图位置 (纬度,经度,缩放)：<input type="text" id="mapparam" runat="server" maxlength="100" /></p>
            <asp:HiddenField ID="hid_calid" runat="server" />
            <p><input type="submit" id="Submit1" runat="server" value="修改日程" onserverclick="Submit1_ServerClick" /></p>
        </form>
    </div>
</body>
</html>

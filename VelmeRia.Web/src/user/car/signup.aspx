<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="signup.aspx.cs" Inherits="VelmeRia.Web.user.car.signup" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>活动报名</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">活动报名：<span id="hname" runat="server"></span></h2>
        <form id="form1" runat="server">
            <p>联系人：<input type="text" id="Linkmen" runat="server" maxlength="10" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="Linkmen" ErrorMessage="请填写联系人" Display="Dynamic"></asp:RequiredFieldValidator></p>
            <p>手机：<input type="text" id="mobile" runat="server" maxlength="30" /></p>
            <p>电话：<input type="text" id="tel" runat="server" maxlength="30" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="tel" ErrorMessage="请填写电话" Display="Dynamic"></asp:RequiredFieldValidator></p>
            <p>车型：<input type="text" id="cartype" runat="server" maxlength="30" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="cartype" ErrorMessage="请填写车型" Display="Dynamic"></asp:RequiredFieldValidator></p>
            <p>人数：<input type="text" id="pnum" runat="server" maxlength="50" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="pnum" ErrorMessage="请填写人数" Display="Dynamic"></asp:RequiredFieldValidator></p>
            <p>车牌所在省：<input type="text" id="CarPro" runat="server" maxlength="10" /></p>
            <p>备注：<br /><textarea id="desc" runat="server" rows="4" cols="50"></textarea></p>
            <asp:HiddenField ID="Hid_Hid" runat="server" />
            <p><input type="submit" id="Submit1" runat="server" value="报名" onserverclick="Submit1_ServerClick" /></p>
        </form>
    </div>
</body>
</html>

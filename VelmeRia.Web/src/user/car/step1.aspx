<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="step1.aspx.cs" Inherits="VelmeRia.Web.user.car.step1" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>创建车友会</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="H_title" runat="server">创建车友会</h2>
        <p id="Title" runat="server" visible="false"></p>
        <ul>
            <li id="Li_Step1" runat="server">第一步：车友会信息</li>
            <li id="Li_Step2" runat="server">第二步：车友会成员</li>
            <li id="Li_Step3" runat="server">完成</li>
        </ul>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <form id="form1" runat="server">
            <p>车友会名称：<br /><input type="text" id="clubName" runat="server" maxlength="50" /></p>
            <p>车友会公告：<br /><textarea id="clubAnnounce" runat="server" rows="3" cols="50"></textarea></p>
            <p>加入方式：<select id="privacyFlag" runat="server">
                <option value="0">公开，直接加入</option>
                <option value="1">需申请加入</option>
                <option value="2">拒绝任何人加入</option>
            </select></p>
            <p>所在地区：<asp:DropDownList ID="Province" runat="server"></asp:DropDownList> <asp:DropDownList ID="City" runat="server"></asp:DropDownList></p>
            <p>车友会介绍：<br /><textarea id="clubDesc" runat="server" rows="6" cols="50"></textarea></p>
            <asp:HiddenField ID="Hid_ClubID" runat="server" />
            <p><input type="submit" id="Submit1" runat="server" value="创建车友会" onserverclick="Submit1_ServerClick" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atcupdate.aspx.cs" Inherits="VelmeRia.Web.user.car.atcupdate" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改活动</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">修改活动</h2>
        <p id="cname" runat="server"></p>
        <p id="P_Result" runat="server"></p>
        <div id="ERR_MSG" runat="server" class="error"></div>
        <form id="form1" runat="server">
            <p>活动名称：<input type="text" id="name" runat="server" maxlength="100" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="name" ErrorMessage="请填写活动名称" Display="Dynamic"></asp:RequiredFieldValidator></p>
            <p>开始日期：<input type="text" id="starttime" runat="server" /> (如 2025-5-1)
                <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="starttime" ErrorMessage="请填写开始日期" Display="Dynamic"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator10" runat="server" ControlToValidate="starttime" ValidationExpression="\d{4}[-/]\d{1,2}[-/]\d{1,2}" ErrorMessage="日期格式不正确" Display="Dynamic"></asp:RegularExpressionValidator></p>
            <p>结束日期：<input type="text" id="endtime" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="endtime" ErrorMessage="请填写结束日期" Display="Dynamic"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="endtime" ValidationExpression="\d{4}[-/]\d{1,2}[-/]\d{1,2}" ErrorMessage="日期格式不正确" Display="Dynamic"></asp:RegularExpressionValidator></p>
            <p>活动介绍：<br /><textarea id="desc1" runat="server" rows="5" cols="50"></textarea></p>
            <p>参加要求：<br /><textarea id="Appeal" runat="server" rows="3" cols="50"></textarea></p>
            <p>车型要求：<input type="text" id="cartype" runat="server" /></p>
            <p>人均费用：<input type="text" id="price" runat="server" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="price" ValidationExpression="\d+(\.\d+)?" ErrorMessage="费用须为数字" Display="Dynamic"></asp:RegularExpressionValidator></p>
            <p>集合地点：<input type="text" id="address" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="address" ErrorMessage="请填写集合地点" Display="Dynamic"></asp:RequiredFieldValidator></p>
            <p>集合时间：<input type="text" id="AssembleTime" runat="server" /> <input type="text" id="AssembleTime1" runat="server" size="2" />时 <input type="text" id="AssembleTime2" runat="server" size="2" />分
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="AssembleTime" ErrorMessage="请填写集合日期" Display="Dynamic"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="AssembleTime" ValidationExpression="\d{4}[-/]\d{1,2}[-/]\d{1,2}" ErrorMessage="日期格式不正确" Display="Dynamic"></asp:RegularExpressionValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator8" runat="server" ControlToValidate="AssembleTime1" ValidationExpression="[01]?\d|2[0-3]" ErrorMessage="小时为 0-23" Display="Dynamic"></asp:RegularExpressionValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator9" runat="server" ControlToValidate="AssembleTime2" ValidationExpression="[0-5]?\d" ErrorMessage="分钟为 0-59" Display="Dynamic"></asp:RegularExpressionValidator></p>
            <p>出发时间：<input type="text" id="gotime" runat="server" /> <input type="text" id="gotime1" runat="server" size="2" />时 <input type="text" id="gotime2" runat="server" size="2" />分
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="gotime" ErrorMessage="请填写出发日期" Display="Dynamic"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="gotime" ValidationExpression="\d{4}[-/]\d{1,2}[-/]\d{1,2}" ErrorMessage="日期格式不正确" Display="Dynamic"></asp:RegularExpressionValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator6" runat="server" ControlToValidate="gotime1" ValidationExpression="[01]?\d|2[0-3]" ErrorMessage="小时为 0-23" Display="Dynamic"></asp:RegularExpressionValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator7" runat="server" ControlToValidate="gotime2" ValidationExpression="[0-5]?\d" ErrorMessage="分钟为 0-59" Display="Dynamic"></asp:RegularExpressionValidator></p>
            <p>途经景点 (用逗号分隔)：<br /><input type="text" name="Line" size="60" value="<%= Server.HtmlEncode(hid_tjjd.Value) %>" /></p>
            <asp:HiddenField ID="hid_tjjd" runat="server" />
            <asp:HiddenField ID="Hid_ClubID" runat="server" />
            <p><input type="submit" id="Submit1" runat="server" value="修改活动" onserverclick="Submit1_ServerClick1" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atclist.aspx.cs" Inherits="VelmeRia.Web.user.car.atclist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会活动</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">车友会活动</h2>
        <ul>
            <li id="atc1" runat="server"><a href="atclist.aspx">最新活动</a></li>
            <li id="atc2" runat="server"><a href="atclist.aspx?rec=1">被推荐的活动</a></li>
        </ul>
        <div id="sucmsg" runat="server"></div>
        <form id="form1" runat="server">
        <table>
            <tr><th>活动</th><th>车友会</th><th>时间</th><th>集合地点</th></tr>
            <asp:Repeater ID="Rpt_AtcList" runat="server">
                <ItemTemplate>
                    <tr><td><a href="atc.aspx?id=<%# Eval("HID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("HName"))) %></a></td>
                        <td><a href="clubinfo.aspx?id=<%# Eval("CID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("clubName"))) %></a></td>
                        <td><%# Eval("StartTime", "{0:yyyy-MM-dd}") %> - <%# Eval("EndTime", "{0:yyyy-MM-dd}") %></td>
                        <td><%# Server.HtmlEncode(Convert.ToString(Eval("HADDress"))) %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AtcCal.aspx.cs" Inherits="VelmeRia.Web.user.car.AtcCal" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>活动日程</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <p>车友会：<span id="cname" runat="server"></span></p>
        <h2 id="pagetitle" runat="server">活动日程：<span id="hname" runat="server"></span> (<span id="calcount" runat="server"></span> 天)</h2>
        <p id="P_Result" runat="server"><a href="atcmap.aspx?id=<%= HID %>">路线地图</a> | <a href="CalAdd.aspx?hid=<%= HID %>">添加日程</a></p>
        <div id="sucmsg" runat="server"></div>
        <form id="form1" runat="server">
            <asp:Repeater ID="Cal_data" runat="server">
                <ItemTemplate>
                    <div>
                        <h3><%# Container.ItemIndex + 1 %>. <%# Server.HtmlEncode(Convert.ToString(Eval("CName"))) %></h3>
                        <p><%# Server.HtmlEncode(Convert.ToString(Eval("CDesc"))) %></p>
                        <table>
                            <tr><th>住宿：</th><td><%# Server.HtmlEncode(Convert.ToString(Eval("CSleep"))) %></td></tr>
                            <tr><th>饮食：</th><td><%# Server.HtmlEncode(Convert.ToString(Eval("Cfood"))) %></td></tr>
                            <tr><th>交通：</th><td><%# Server.HtmlEncode(Convert.ToString(Eval("CTr"))) %></td></tr>
                            <tr><th>景点：</th><td><%# Server.HtmlEncode(Convert.ToString(Eval("CTrs"))) %></td></tr>
                            <tr><th>地图位置：</th><td><%# Server.HtmlEncode(Convert.ToString(Eval("MapParam"))) %></td></tr>
                        </table>
                        <%# getAlbum(Eval("AlbumID")) %>
                        <%# getBlog(Eval("LogIDS")) %>
                        <p><%# Eval("d1") %> | <%# Eval("d2") %></p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="clublist.aspx.cs" Inherits="VelmeRia.Web.user.car.clublist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">车友会</h2>
        <ul>
            <li id="li_list" runat="server"><a href="clublist.aspx">所有车友会</a></li>
            <li id="li_rec" runat="server"><a href="clublist.aspx?type=rec">被推荐的车友会</a></li>
            <li><a href="areaclub.aspx">按地区查找</a></li>
        </ul>
        <form id="form1" runat="server" onsubmit="location.href='clublist.aspx?clubname='+encodeURIComponent(document.getElementById('Key').value);return false;">
            <p><input type="text" id="Key" runat="server" /> <input type="submit" value="搜索车友会" /></p>
        </form>
        <p><asp:Literal ID="Lit_intro" runat="server" Text="所有车友会"></asp:Literal></p>
        <p id="P_Result" runat="server"></p>
        <ul class="clubs">
            <asp:Repeater ID="Rpt_clublist" runat="server">
                <ItemTemplate>
                    <li style="clear:both;">
                        <h4><a href="clubinfo.aspx?id=<%# Eval("ClubID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("clubName"))) %></a></h4>
                        <p>地区：<%# getAera(Eval("Province")) %> <%# getAera(Eval("City")) %> | 成员：<%# getMemberCnt(Eval("ClubID")) %> | 活动：<%# getAtcCnt(Eval("ClubID")) %></p>
                        <p><%# getclubAnnounce(Eval("clubAnnounce")) %></p>
                        <%# getOp(Eval("ClubID")) %>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivResult" runat="server" visible="false"></div>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

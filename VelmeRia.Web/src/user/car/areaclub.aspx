<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="clubindex.aspx.cs" Inherits="VelmeRia.Web.user.car.areaclub" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>按地区查找车友会</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">按地区查找车友会</h2>
        <form action="areaclub.aspx" method="get">
            <p><select name="province" id="province" onchange="fillCity(this.value)"><option value="">选择省份</option><%= province %></select>
            <select name="city" id="city"><option value="">选择城市</option></select>
            <input type="submit" value="查找" /></p>
        </form>
        <script type="text/javascript">
            var cities = [<%= cityarray %>];
            function fillCity(p) {
                var s = document.getElementById('city'); s.options.length = 1;
                for (var i = 0; i < cities.length; i++) if (cities[i][0] == p) s.options.add(new Option(cities[i][2], cities[i][1]));
            }
        </script>
        <p id="P_Result" runat="server"></p>
        <p id="cname" runat="server"></p>
        <form id="form1" runat="server">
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
        </form>
        <div id="DivResult" runat="server" visible="false"></div>
        <div id="DivPage" runat="server" visible="false"></div>
    </div>
</body>
</html>

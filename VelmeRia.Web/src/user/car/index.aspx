<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="VelmeRia.Web.user.car.index" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a> | <a href="zuji.aspx">我的足迹</a></p>
        <h2 id="pagetitle" runat="server">车友会</h2>
        <form action="areaclub.aspx" method="get">
            <p><select name="province" id="province" onchange="fillCity(this.value)"><option value="">选择省份</option><%= province %></select>
            <select name="city" id="city"><option value="">选择城市</option></select>
            <input type="submit" value="按地区找车友会" /></p>
        </form>
        <script type="text/javascript">
            var cities = [<%= cityarray %>];
            function fillCity(p) {
                var s = document.getElementById('city'); s.options.length = 1;
                for (var i = 0; i < cities.length; i++) if (cities[i][0] == p) s.options.add(new Option(cities[i][2], cities[i][1]));
            }
        </script>
        <form id="form1" runat="server">
        <h3>推荐车友会</h3>
        <ul class="clubs">
            <asp:Repeater ID="reclub" runat="server">
                <ItemTemplate>
                    <li><a href="<%# Eval("link") %>"><img src="<%# Eval("pic") %>" alt="" style="width:48px;" /></a>
                        <a href="<%# Eval("link") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("name"))) %></a> <%# Eval("desc") %></li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <h3>我加入的车友会</h3>
        <ul>
            <asp:Repeater ID="myClub" runat="server">
                <ItemTemplate><li><a href="clubinfo.aspx?id=<%# Eval("id") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("clubName"))) %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <h3>最新车友会</h3>
        <ul>
            <asp:Repeater ID="newClub" runat="server">
                <ItemTemplate><li><a href="clubinfo.aspx?id=<%# Eval("id") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("clubName"))) %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <h3>最新活动</h3>
        <ul>
            <asp:Repeater ID="newAtc" runat="server">
                <ItemTemplate><li><a href="atc.aspx?id=<%# Eval("HID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("HName"))) %></a> <span class="time"><%# Eval("StartTime", "{0:yyyy-MM-dd}") %></span></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <h3>最新照片</h3>
        <p>
            <asp:Repeater ID="newphotos" runat="server">
                <ItemTemplate><a href="../album/photoview.aspx?r[0]=<%# Eval("PhotoID") %>" title="<%# Server.HtmlEncode(filterName(Eval("Description"))) %>"><img src="<%# GetSmallPic(Convert.ToString(Eval("FilePath")), 0) %>" alt="" /></a></ItemTemplate>
            </asp:Repeater>
        </p>
        <h3>今日热门日志</h3>
        <ul>
            <asp:Repeater ID="newLOG" runat="server">
                <ItemTemplate><li><a href="../blog/article.aspx?r=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a>
                    by <a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(getUserInfo(Eval("UserID")).Username) %></a> (<%# getarea(Eval("UserID")) %>)
                    <p><%# fixBlogContent(Eval("Content")) %> <span class="time"><%# blogCommentsCount(Eval("Comments")) %></span></p></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        </form>
    </div>
</body>
</html>

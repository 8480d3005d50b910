<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atcmap.aspx.cs" Inherits="VelmeRia.Web.user.car.atcmap" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>活动路线</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">活动路线</h2>
        <p><a href="atc.aspx?id=<%= ID %>">返回活动</a> | <a href="atccal.aspx?hid=<%= ID %>">活动日程</a></p>
        <div id="map" style="width:600px;height:300px;border:1px solid #ccc;"></div>
        <ol id="points"></ol>
        <script type="text/javascript">
            // 地图图块为站外内容, 这里只按顺序列出日程的地图位置 (MapParam, 日程ID, 名称, 介绍)
            var mapPoints = <%= MapParam == "" ? "[]" : MapParam %>;
            for (var i = 0; i < mapPoints.length; i++) {
                var li = document.createElement('li');
                li.appendChild(document.createTextNode(mapPoints[i][2] + ' (' + mapPoints[i][0] + ') ' + mapPoints[i][3]));
                document.getElementById('points').appendChild(li);
            }
        </script>
    </div>
</body>
</html>

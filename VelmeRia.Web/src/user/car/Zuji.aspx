<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Zuji.aspx.cs" Inherits="VelmeRia.Web.user.car.Zuji" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>足迹</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        var viewUser = <%= cui.UserID %>;
        function fpOp(data, done) {
            var x = new XMLHttpRequest(); x.open('POST', '/Inc/Ajax/FootPrintOperator.aspx?userid=' + viewUser, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () { done(x.responseText); }; x.send(data);
        }
        function loadFoot() {
            fpOp('action=get', function (r) {
                var a = eval(r) || [], ul = document.getElementById('footlist'); ul.innerHTML = '';
                for (var i = 0; i < a.length; i++) {
                    var li = document.createElement('li');
                    li.appendChild(document.createTextNode(a[i][3] + ' (' + a[i][0] + ',' + a[i][1] + ') ' + a[i][5] + ' ' + a[i][4] + ' '));
                    if (a[i].length > 6) { var d = document.createElement('a'); d.href = 'javascript:void(0);'; d.innerHTML = '删除'; d.setAttribute('fid', a[i][6]); d.onclick = function () { delFoot(this.getAttribute('fid')); }; li.appendChild(d); }
                    ul.appendChild(li);
                }
            });
        }
        function addFoot() {
            var v = function (id) { return encodeURIComponent(document.getElementById(id).value); };
            fpOp('action=add&name=' + v('fname') + '&x=' + v('fx') + '&y=' + v('fy') + '&zoom=' + v('fzoom') + '&ArrivedTime=' + v('ftime') + '&desc=' + v('fdesc'),
                function (r) { if (r.charAt(0) == '0') loadFoot(); else alert('请填写足迹的位置'); });
        }
        function delFoot(id) { fpOp('action=delete&id=' + id, function (r) { if (r.charAt(0) == '0') loadFoot(); else alert('删除失败'); }); }
        window.onload = loadFoot;
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <p><a id="spacelink" runat="server" href="/user/space/">返回我的空间</a> <span id="viewtag" runat="server"></span></p>
        <h2 id="pagetitle" runat="server"><span id="h2title" runat="server">我的足迹</span></h2>
        <div id="map" style="width:600px;height:300px;border:1px solid #ccc;"></div>
        <ul id="footlist"></ul>
        <form id="form1" runat="server">
        <div id="mycontrol" runat="server">
            <h3>添加足迹</h3>
            <p>地名：<input type="text" id="fname" maxlength="50" /> 位置 (纬度/经度)：<input type="text" id="fx" size="8" /> <input type="text" id="fy" size="8" /> 缩放：<input type="text" id="fzoom" size="2" value="3" /></p>
            <p>到达时间：<input type="text" id="ftime" /> (如 2024-10-1)</p>
            <p>描述：<br /><textarea id="fdesc" rows="3" cols="50"></textarea></p>
            <p><input type="button" value="添加足迹" onclick="addFoot()" /></p>
        </div>
        </form>
    </div>
</body>
</html>

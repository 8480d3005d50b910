<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChooseShool.aspx.cs" Inherits="VelmeRia.Web.user.Space.ChooseShool" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>选择学校</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function $(id) { return document.getElementById(id); }
        function post(data) {
            var x = new XMLHttpRequest();
            x.open('POST', 'ChooseShool.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send(data + '&DegreeID=' + $('txtDegreeID').value);
            return x.responseText.split('<!DOCTYPE')[0];
        }
        function LoadShool(area) {
            $('txtArea').value = area;
            $('shools').innerHTML = post('Type=Shool&AreaID=' + area) || '<li>没有找到学校</li>';
        }
        function SearchShool() {
            $('shools').innerHTML = post('Type=Search&AreaID=' + $('txtArea').value + '&Name=' + encodeURIComponent($('txtSearch').value)) || '<li>没有找到学校</li>';
        }
        function LoadCity(sel, two) {
            var t = post('Type=City&bl=' + two + '&AreaID=' + sel.value), i = t.indexOf('<li>');
            if (two && i > 0) {
                var c = $('selCity'), rows = t.substring(0, i).split('|'); c.length = 0;
                for (var j = 0; j < rows.length; j++) if (rows[j] != '') c.options[c.length] = new Option(rows[j].split(',')[1], rows[j].split(',')[0]);
                t = t.substring(i);
            }
            $('spanContent').innerHTML = '<ul class="chooselist2">' + t + '</ul>';
        }
        // 选中学校: 写回打开本页的教育资料页第 flag 栏
        function getShool(name, id) {
            if (window.opener && window.opener.setShool) { window.opener.setShool($('txtFlag').value, name, id); window.close(); }
            else alert(name + ' (' + id + ')');
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">选择学校</h2>
        <input type="hidden" id="txtDegreeID" runat="server" />
        <input type="hidden" id="txtFlag" runat="server" />
        <input type="hidden" id="txtArea" runat="server" />
        <p><select id="selPr" runat="server" onchange="LoadCity(this, true)"></select> <select id="selCity" runat="server" onchange="LoadCity(this, false)"></select></p>
        <div id="spanContent" runat="server"></div>
        <p>学校名称：<input type="text" id="txtSearch" runat="server" /> <input type="button" value="搜索" onclick="SearchShool()" /></p>
        <ul id="shools"></ul>
    </div>
</body>
</html>

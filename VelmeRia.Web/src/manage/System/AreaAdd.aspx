<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AreaAdd.aspx.cs" Inherits="VelmeRia.Web.manage.System.AreaAdd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">添加地区</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function v(id) { return document.getElementById(id).value; }
        // 换省份时向本页取城市列表 (Type=City, 返回 "ID,名称|...")
        function loadCity(p) {
            var x = new XMLHttpRequest();
            x.open('POST', 'AreaAdd.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var c = document.getElementById('selArea1'), items = x.responseText.split('|');
                c.length = 0;
                for (var i = 0; i < items.length; i++) {
                    var a = items[i].split(',');
                    if (a.length == 2) c.options[c.length] = new Option(a[1], a[0]);
                }
            };
            x.send('Type=City&id=' + p.value + '&r=' + v('txtID'));
        }
        // r: 0 添加省份 (上级 0), 1 在所选省份下添加城市, 2 在所选城市下添加
        function save() {
            if (v('txtAreaName') == '') { alert('请输入地区名称'); return false; }
            var r = v('txtID'), parent = r == '1' ? v('selArea0') : (r == '2' ? v('selArea1') : 0);
            location.href = 'AreaAdd.aspx?Type=Add&ParentID=' + parent + '&name=' + encodeURIComponent(v('txtAreaName'));
            return false;
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server" onsubmit="return save();">
    <h3>添加地区 <a href="AreaList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtID" runat="server" />
    <table>
        <tr><td>上级地区：</td><td><select id="selArea0" runat="server" onchange="loadCity(this)"></select> <select id="selArea1" runat="server"></select>
            (添加省份时不用选)</td></tr>
        <tr><td>地区名称：</td><td><input type="text" id="txtAreaName" runat="server" maxlength="50" /></td></tr>
        <tr><td></td><td><input type="submit" value="保存" /></td></tr>
    </table>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserBase.aspx.cs" Inherits="VelmeRia.Web.user.Space.UserBase" EnableEventValidation="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>基本资料</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function $(id) { return document.getElementById(id); }
        function fill(sel, from, to, value) {
            for (var i = from; i <= to; i++) sel.options[sel.length] = new Option(i, i);
            sel.value = value;
        }
        function loadCity(p) {
            var x = new XMLHttpRequest();
            x.open('POST', 'UserBase.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Type=City&id=' + p.value);
            var c = $('SelCity'); c.length = 0;
            var rows = x.responseText.split('|');
            for (var i = 0; i < rows.length; i++) if (rows[i].indexOf(',') > 0) c.options[c.length] = new Option(rows[i].split(',')[1], rows[i].split(',')[0]);
        }
        // 生日: 未填的年记为 1900~1903, 只填了部分的年月日用时刻 1~3 标明 (与 getUserInfo 的解析对应)
        function setBirth(f) {
            var y = $('birthyear').value, m = $('birthMonth').value, d = $('birthDay').value, h = 0;
            if (y == '0') { y = m != '0' ? (d != '0' ? 1900 : 1902) : (d != '0' ? 1901 : 1903); }
            else if (m == '0') h = d == '0' ? 1 : 3;
            else if (d == '0') h = 2;
            f.birth.value = y + '-' + (m == '0' ? 1 : m) + '-' + (d == '0' ? 1 : d) + ' ' + h + ':00:00';
            f.sex.value = $('gender').value;
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">基本资料</h2>
        <p><a href="UserBase.aspx">基本资料</a> | <a href="UserContact.aspx">联系方式</a> | <a href="EducationInfo.aspx">教育</a> | <a href="UserCareer.aspx">工作</a> | <a href="UserLove.aspx">兴趣</a> | <a href="UserHeadPhoto.aspx">头像</a> | <a href="/user/default.aspx">首页</a></p>
        <%= GetDivStr %>
        <form id="form1" runat="server" onsubmit="setBirth(this)">
            <input type="hidden" name="Type" value="Edit" />
            <input type="hidden" name="sex" />
            <input type="hidden" name="birth" />
            <input type="hidden" id="txtYear" runat="server" />
            <input type="hidden" id="txtDay" runat="server" />
            <input type="hidden" id="hidProvince" runat="server" />
            <p>性别：<select id="gender" runat="server"><option value="1">男</option><option value="0">女</option></select></p>
            <p>生日：<select id="birthyear" runat="server"><option value="0">年</option></select>
                <select id="birthMonth" runat="server"><option value="0">月</option><option>1</option><option>2</option><option>3</option><option>4</option><option>5</option><option>6</option><option>7</option><option>8</option><option>9</option><option>10</option><option>11</option><option>12</option></select>
                <select id="birthDay" runat="server"><option value="0">日</option></select>
                <select id="birthPrivacy" runat="server"><option value="0">显示完整生日</option><option value="1">只显示月日</option><option value="2">不显示</option></select></p>
            <p>星座：<select id="zodiac" runat="server"></select></p>
            <p>家乡：<select id="homeprovince" runat="server" onchange="loadCity(this)"></select> <select id="SelCity" runat="server"></select></p>
            <p>行业：<select id="vocation" runat="server"></select></p>
            <p><input type="submit" value="保存" /> (返回 1 保存成功，2 保存成功但还没有头像)</p>
        </form>
        <script type="text/javascript">
            fill($('birthyear'), 1930, new Date().getFullYear(), $('txtYear').value);
            fill($('birthDay'), 1, 31, $('txtDay').value);
        </script>
    </div>
</body>
</html>

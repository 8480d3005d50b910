<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NetSet.aspx.cs" Inherits="VelmeRia.Web.user.Account.NetSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的网络</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function loadCity(p) {
            var x = new XMLHttpRequest();
            x.open('POST', 'NetSet.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Type=City&id=' + p.value);
            var c = document.getElementById('SelCity'); c.length = 0;
            var rows = x.responseText.split('|');
            for (var i = 0; i < rows.length; i++) if (rows[i] != '') c.options[c.length] = new Option(rows[i].split(',')[1], rows[i].split(',')[0]);
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">我的网络</h2>
        <p><a href="/user/Account/AccountSet.aspx">帐号</a> | <a href="/user/Account/EmailSet.aspx">邮件通知</a> | <a href="/user/Account/MgSet.aspx">MSN/GTalk</a> | <a href="/user/Account/MobileSet.aspx">手机</a> | <a href="/user/Account/NetSet.aspx">我的网络</a> | <a href="/user/privacy/privacy.aspx">隐私</a> | <a href="/user/default.aspx">首页</a></p>
        <div id="div_Suc" runat="server" visible="false"></div>
        <form method="post" action="NetSet.aspx">
            <input type="hidden" name="Type" value="Edit" />
            <input type="hidden" id="hidProvince" runat="server" />
            <p>所在地区：<select id="homeprovince" runat="server" onchange="loadCity(this)"></select>
                <select id="SelCity" runat="server"></select> <input type="submit" value="保存" /></p>
        </form>
        <p><a href="/user/network/userlist.aspx">看看我的网络里的人</a></p>
    </div>
</body>
</html>

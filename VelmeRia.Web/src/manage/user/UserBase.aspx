<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserBase.aspx.cs" Inherits="VelmeRia.Web.manage.user.UserBase" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">会员基本资料</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 换家乡省份时向本页取城市列表 (Type=City, 返回 "ID,名称|...")
        function loadCity(p) {
            var x = new XMLHttpRequest();
            x.open('POST', location.href, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var c = document.getElementById('SelCity'), items = x.responseText.split('|');
                c.length = 0;
                for (var i = 0; i < items.length; i++) {
                    var a = items[i].split(',');
                    if (a.length == 2) c.options[c.length] = new Option(a[1], a[0]);
                }
            };
            x.send('Type=City&id=' + p.value + '&r=' + document.getElementById('txtUserID').value);
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>会员基本资料 <a href="UserList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtUserID" runat="server" />
    <input type="hidden" id="hidProvince" runat="server" />
    <table>
        <tr><td>性别：</td><td><select id="gender" runat="server"><option value="1">男</option><option value="0">女</option></select></td></tr>
        <tr><td>生日：</td><td><input type="text" id="txtBrith" runat="server" />
            <select id="birthPrivacy" runat="server">
                <option value="0">显示年月日</option><option value="1">只显示月日</option><option value="2">只显示年龄</option><option value="3">不显示</option>
            </select></td></tr>
        <tr><td>星座：</td><td><select id="zodiac" runat="server"></select></td></tr>
        <tr><td>职业：</td><td><select id="selVocation" runat="server"></select></td></tr>
        <tr><td>家乡：</td><td><select id="homeprovince" runat="server" onchange="loadCity(this)"></select> <select id="SelCity" runat="server"></select></td></tr>
        <tr><td>MSN：</td><td><input type="text" id="txtMSN" runat="server" /></td></tr>
        <tr><td>GTalk：</td><td><input type="text" id="txtGTalk" runat="server" /></td></tr>
        <tr><td>QQ：</td><td><input type="text" id="txtQQ" runat="server" /></td></tr>
        <tr><td>Skype：</td><td><input type="text" id="txtSkype" runat="server" /></td></tr>
        <tr><td>手机：</td><td><input type="text" id="txtMobile" runat="server" /></td></tr>
        <tr><td>电话：</td><td><input type="text" id="txtTel" runat="server" /></td></tr>
        <tr><td>地址：</td><td><input type="text" id="txtAddress" runat="server" /></td></tr>
        <tr><td>个人主页：</td><td><input type="text" id="txtHttp" runat="server" /></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

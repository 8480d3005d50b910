<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InviteReg.cs" Inherits="VelmeRia.Web.InviteReg" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邀请好友-注册</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        var cityarray = new Array(<%# cityarray %>);
        function setCity(p, c) {
            c.length = 1;
            for (var i = 0; i < cityarray.length; i++)
                if (cityarray[i][0] == p.value) c.options[c.length] = new Option(cityarray[i][2], cityarray[i][1]);
        }
    </script>
</head>
<body>
    <div style="width:420px;margin:40px auto;">
        <h2 id="pagetitle" runat="server">你的朋友邀请你加入</h2>
        <% if (info != null) { %>
        <p><%= Server.HtmlEncode(info.Postscript) %></p>
        <% } %>
        <% if (frnd != null && frnd.Count > 0) { %>
        <p>这些朋友已经在这里：
            <% foreach (System.Collections.Generic.KeyValuePair<string, string> f in frnd) { %>
            <span><%= Server.HtmlEncode(f.Value) %></span>
            <% } %>
        </p>
        <% } %>
        <p class="error"><%# error %></p>
        <form method="post">
            <input type="hidden" name="Register" value="Submit" />
            <input type="hidden" name="mode" value="<%# invitemode %>" />
            <p>Email：<br /><input type="text" name="TxtEmail" value="<%# Server.HtmlEncode(email) %>" /></p>
            <p>姓名：<br /><input type="text" name="TxtName" /></p>
            <p>密码：<br /><input type="password" name="TxtPassword" /></p>
            <p>所在地：<br /><select name="SlctProvince" onchange="setCity(this, this.form.SlctCity)"><option value="0">省份</option><%# province %></select>
                <select name="SlctCity"><option value="0">城市</option></select></p>
            <p><input type="submit" value="注册" /></p>
        </form>
        <p>已有帐号? <a href="/user/index.aspx">登录</a></p>
    </div>
</body>
</html>

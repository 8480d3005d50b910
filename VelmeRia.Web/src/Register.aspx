<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Register.aspx.cs" Inherits="VelmeRia.Web.Register" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>注册新帐号</title>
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
        <h2 id="pagetitle" runat="server">注册新帐号</h2>
        <% if (succeed) { %>
        <p>注册成功！我们给你发送了一封验证邮件到 <strong><%= Server.HtmlEncode(email) %></strong>，请查收该邮件完成注册。</p>
        <p><a href="/user/index.aspx">返回首页</a></p>
        <% } else { %>
        <p class="error"><%# error %></p>
        <form method="post" action="/Register.aspx">
            <input type="hidden" name="Register" value="Submit" />
            <p>Email：<br /><input type="text" name="TxtEmail" value="<%# Server.HtmlEncode(email) %>" /></p>
            <p>姓名：<br /><input type="text" name="TxtName" /></p>
            <p>密码：<br /><input type="password" name="TxtPassword" /></p>
            <p>所在地：<br /><select name="SlctProvince" onchange="setCity(this, this.form.SlctCity)"><option value="0">省份</option><%# province %></select>
                <select name="SlctCity"><option value="0">城市</option></select></p>
            <p><input type="submit" value="注册" /></p>
        </form>
        <p>已有帐号? <a href="/user/index.aspx">登录</a></p>
        <% } %>
    </div>
</body>
</html>

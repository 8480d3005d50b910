<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AccountSet.aspx.cs" Inherits="VelmeRia.Web.user.Account.AccountSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>帐号设置</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function setChecked(id) { document.getElementById(id).checked = true; }
        function DelEmail(email) {
            if (!confirm('删除邮箱 ' + email + ' ?')) return;
            var f = document.getElementById('formDel');
            f.Email.value = email;
            f.submit();
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2>帐号设置</h2>
        <p><a href="/user/Account/AccountSet.aspx">帐号</a> | <a href="/user/Account/EmailSet.aspx">邮件通知</a> | <a href="/user/Account/MgSet.aspx">MSN/GTalk</a> | <a href="/user/Account/MobileSet.aspx">手机</a> | <a href="/user/Account/NetSet.aspx">我的网络</a> | <a href="/user/privacy/privacy.aspx">隐私</a> | <a href="/user/default.aspx">首页</a></p>
        <div id="div_Suc" runat="server" visible="false"></div>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <form id="form1" runat="server">
            <input type="hidden" id="txtRadioCount" runat="server" />
            <input type="hidden" id="txtOldEmail" runat="server" />
            <input type="hidden" id="txtFlag" runat="server" />
        </form>

        <h3>修改姓名</h3>
        <form method="post" action="AccountSet.aspx">
            <input type="hidden" name="Type" value="Name" />
            <p>现在的姓名：<%= Server.HtmlEncode(UserName) %></p>
            <p>新姓名：<input type="text" name="newName" /> <input type="submit" value="保存" /></p>
        </form>

        <h3>修改密码</h3>
        <form method="post" action="AccountSet.aspx">
            <input type="hidden" name="Type" value="Pwd" />
            <p>旧密码：<input type="password" name="oldPwd" /></p>
            <p>新密码：<input type="password" name="newPwd" /> <input type="submit" value="保存" /></p>
        </form>

        <h3>登录邮箱</h3>
        <%= StrEmail %>
        <form method="post" action="AccountSet.aspx">
            <input type="hidden" name="Type" value="Email" />
            <input type="hidden" name="oldEmail" value="<%= Server.HtmlEncode(txtOldEmail.Value) %>" />
            <p><label><input type="radio" name="flag" value="0" checked="checked" />绑定新邮箱</label>
                <label><input type="radio" name="flag" value="1" />改用已绑定的邮箱登录</label></p>
            <p>邮箱：<input type="text" name="newEmail" size="30" /></p>
            <p>密码：<input type="password" name="Pwd" /> <input type="submit" value="保存" /></p>
            <p>(返回 1 密码错误，2 邮箱已被使用，3 成功)</p>
        </form>
        <form id="formDel" method="post" action="AccountSet.aspx">
            <input type="hidden" name="Type" value="Del" />
            <input type="hidden" name="Email" />
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserEdit.cs" Inherits="VelmeRia.Web.manage.user.UserEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">修改会员</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 换省份时向本页取城市列表 (Type=City, 返回 "ID,名称|...")
        function loadCity(p) {
            var x = new XMLHttpRequest();
            x.open('POST', location.href, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var c = document.getElementById('DrpCity'), items = x.responseText.split('|');
                c.length = 0;
                for (var i = 0; i < items.length; i++) {
                    var a = items[i].split(',');
                    if (a.length == 2) c.options[c.length] = new Option(a[1], a[0]);
                }
            };
            x.send('Type=City&id=' + p.value);
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>修改会员 <a href="UserList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtUserID" runat="server" />
    <table>
        <tr><td>用户名：</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入用户名" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>Email：</td><td><asp:TextBox ID="txtEmail" runat="server" MaxLength="100"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="请输入Email" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="txtPwd" runat="server" TextMode="Password"></asp:TextBox> (不填则不变)
            <input type="hidden" id="txthidPwd" runat="server" /></td></tr>
        <tr><td>地区：</td><td><select id="DrpProvince" runat="server" onchange="loadCity(this)"></select> <select id="DrpCity" runat="server"></select></td></tr>
        <tr><td>状态：</td><td><asp:RadioButtonList ID="radState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="5">正常</asp:ListItem>
                <asp:ListItem Value="1">锁定</asp:ListItem>
                <asp:ListItem Value="0">未激活</asp:ListItem>
            </asp:RadioButtonList></td></tr>
        <tr><td>登录次数：</td><td><span id="spanLoginNumber" runat="server"></span></td></tr>
        <tr><td>最后登录：</td><td><span id="spanLastLoginTime" runat="server"></span> <span id="spanLastLoginIP" runat="server"></span></td></tr>
        <tr><td>注册时间：</td><td><span id="spanRegTime" runat="server"></span> <span id="spanRegIP" runat="server"></span></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

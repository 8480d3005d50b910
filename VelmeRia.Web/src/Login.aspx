<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="manage_Login" EnableSessionState="True" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>后台管理登录</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <div style="width:320px;margin:80px auto;">
        <h2 id="pagetitle" runat="server">后台管理登录</h2>
        <table>
            <tr>
                <td>用户名：</td>
                <td><asp:TextBox ID="TxtName" runat="server" MaxLength="50"></asp:TextBox></td>
            </tr>
            <tr>
                <td>密　码：</td>
                <td><asp:TextBox ID="TxtPass" runat="server" TextMode="Password" MaxLength="50"></asp:TextBox></td>
            </tr>
            <tr>
                <td>验证码：</td>
                <td><asp:TextBox ID="TxtVerify" runat="server" MaxLength="5" Width="60px"></asp:TextBox>
                    <img src="/image.aspx" alt="验证码" style="vertical-align:middle;" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:ImageButton ID="IBtnLogin" runat="server" ImageUrl="/images/login.gif" AlternateText="登录" OnClick="IBtnLogin_Click" />
                    <asp:Label ID="LblError" runat="server" CssClass="error"></asp:Label></td>
            </tr>
        </table>
    </div>
    </form>
</body>
</html>

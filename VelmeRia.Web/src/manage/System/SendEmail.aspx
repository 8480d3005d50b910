<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SendEmail.aspx.cs" Inherits="VelmeRia.Web.manage.System.SendEmail" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>提醒未登录会员</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>提醒未登录会员 <a href="EmailSet.aspx">通知信模板</a></h3>
    <p>给超过 <asp:TextBox ID="txtDay" runat="server" Width="40">30</asp:TextBox> 天没有登录的会员发送通知信
        <asp:Button ID="Button1" runat="server" Text="发送" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>

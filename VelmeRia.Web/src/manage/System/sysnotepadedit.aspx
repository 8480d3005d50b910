<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sysnotepadedit.aspx.cs" Inherits="VelmeRia.Web.manage.System.sysnotepadedit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">回复留言</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>回复留言 <a href="sysnotepad.aspx">返回列表</a></h3>
    <asp:HiddenField ID="HidID" runat="server" />
    <table>
        <tr><td>留言：</td><td id="Content" runat="server"></td></tr>
        <tr><td>时间：</td><td id="PostTime" runat="server"></td></tr>
        <tr><td>回复：</td><td><asp:TextBox ID="ReplyContent" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireReplyContent" runat="server" ControlToValidate="ReplyContent" ErrorMessage="请输入回复内容" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="回复" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

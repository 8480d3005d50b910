<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adsadd.cs" Inherits="VelmeRia.Web.manage.Ads.adsadd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加广告</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 选择商家: 商家列表窗口 (companylist.aspx?select=1) 点 "选择" 时回调
        function chooseCompany() {
            window.open('companylist.aspx?select=1&key=' + encodeURIComponent(document.getElementById('Key').value), 'company', 'width=640,height=480,scrollbars=yes');
        }
        function setCompany(id, name) {
            document.getElementById('Hid_CompanyID').value = id;
            document.getElementById('ComPanyName').value = name;
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>添加广告 <a href="adslist.aspx">返回列表</a></h3>
    <asp:HiddenField ID="Hid_CompanyID" runat="server" Value="0" />
    <table>
        <tr><td>关键字：</td><td><asp:TextBox ID="keyword" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="Requirekeyword" runat="server" ControlToValidate="keyword" ErrorMessage="请输入关键字" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>广告内容：</td><td><asp:TextBox ID="Content" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredIntro" runat="server" ControlToValidate="Content" ErrorMessage="请输入广告内容" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>商家：</td><td><asp:TextBox ID="ComPanyName" runat="server" ReadOnly="true"></asp:TextBox>
            查找 <asp:TextBox ID="Key" runat="server" Width="100"></asp:TextBox> <a href="javascript:chooseCompany();">选择商家</a>
            <asp:ListBox ID="ReList" runat="server" Visible="false"></asp:ListBox></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

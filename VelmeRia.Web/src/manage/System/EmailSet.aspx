<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EmailSet.aspx.cs" Inherits="VelmeRia.Web.manage.System.EmailSet" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>通知信模板</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 把选中的标签插入内容末尾
        function insertLabel(s) {
            if (s.value == "") return;
            document.getElementById("txtContent").value += s.value;
            s.selectedIndex = 0;
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>提醒未登录会员的通知信 <a href="SysEmailLook.aspx?type=3" target="_blank">预览</a> <a href="SendEmail.aspx">发送</a></h3>
    <p><select id="selLable" runat="server" onchange="insertLabel(this)">
            <option value="">插入标签</option><option value="{SiteName}">网站名称</option><option value="{UserName}">会员名</option>
            <option value="{Domain}">网站域名</option><option value="{Date}">日期</option><option value="{Url}">链接地址</option>
        </select></p>
    <p><textarea id="txtContent" runat="server" rows="14" cols="90"></textarea></p>
    <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>

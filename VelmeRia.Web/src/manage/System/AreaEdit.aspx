<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AreaEdit.aspx.cs" Inherits="VelmeRia.Web.manage.System.AreaEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">修改地区</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function save() {
            var n = document.getElementById('txtAreaName').value;
            if (n == '') { alert('请输入地区名称'); return false; }
            location.href = 'AreaEdit.aspx?Type=Edit&ID=' + document.getElementById('txtID').value + '&name=' + encodeURIComponent(n);
            return false;
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server" onsubmit="return save();">
    <h3>修改地区 <a href="AreaList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtID" runat="server" />
    <p>地区名称：<input type="text" id="txtAreaName" runat="server" maxlength="50" /> <input type="submit" value="保存" /></p>
    </form>
</body>
</html>

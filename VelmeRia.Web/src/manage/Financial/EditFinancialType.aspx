<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditFinancialType.aspx.cs" Inherits="VelmeRia.Web.manage.Financial.EditFinancialType" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改理财类别</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function v(id) { var e = document.getElementById(id); return e ? e.value : ''; }
        function save() {
            if (v('txtName') == '') { alert('请输入名称'); return false; }
            location.href = 'EditFinancialType.aspx?Type=Edit&name=' + encodeURIComponent(v('txtName')) + '&FType=' + v('selType1') + '&ID=' + v('txtID') + '';
            return false;
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server" onsubmit="return save();">
    <h3>修改理财类别 <a href="FinancialList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtID" runat="server" />
    <table>
        <tr><td>收支：</td><td><select id="selType1" runat="server"><option value="0">支出</option><option value="1">收入</option></select></td></tr>
        <tr><td>名称：</td><td><input type="text" id="txtName" runat="server" maxlength="50" /></td></tr>
        <tr><td></td><td><input type="submit" value="保存" /></td></tr>
    </table>
    </form>
</body>
</html>

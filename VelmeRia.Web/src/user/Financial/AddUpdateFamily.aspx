<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddUpdateFamily.aspx.cs" Inherits="VelmeRia.Web.user.Financial.AddUpdateFamily" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= GetDivStr %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 页面按 Name / sex / brith 接收表单 (原为异步提交)
        function send(f) {
            f.Name.value = document.getElementById('txtName').value;
            f.sex.value = document.getElementById('gender').value;
            f.brith.value = document.getElementById('txtTime').value;
            f.Type.value = document.getElementById('txtID').value != '' && document.getElementById('txtID').value != '0' ? 'Edit' : 'Add';
            return true;
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="AccountList.aspx">我的流水帐</a> | <a href="UpdateAccount.aspx">记一笔</a> | <a href="FinancialTypeList.aspx">收支类别</a> | <a href="Financial.aspx?r=1">添加类别</a> | <a href="FamilyList.aspx">家庭成员</a> | <a href="AddUpdateFamily.aspx">添加成员</a> | <a href="FriendFinancial.aspx">好友的帐本</a></p>
        <h2><%= GetDivStr %></h2>
        <form id="form1" runat="server" onsubmit="return send(this)">
        <input type="hidden" id="txtYear" runat="server" /><input type="hidden" id="txtDay" runat="server" /><input type="hidden" id="txtID" runat="server" />
            <input type="hidden" name="Type" /><input type="hidden" name="Name" /><input type="hidden" name="sex" /><input type="hidden" name="brith" />
            <p>姓名：<input type="text" id="txtName" runat="server" maxlength="50" /></p>
            <p>性别：<select id="gender" runat="server"><option value="1">男</option><option value="0">女</option></select></p>
            <p>生日：<input type="text" id="txtTime" runat="server" /> (如 1980-1-1)</p>
            <p><input type="submit" value="保存" /></p>
        </form>
    </div>
</body>
</html>

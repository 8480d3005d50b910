<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Financial.aspx.cs" Inherits="VelmeRia.Web.user.Financial.FinancialType" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加收支类别</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 页面按 ParentID / name / FType 接收表单 (原为异步提交)
        function send(f) {
            f.ParentID.value = document.getElementById('txtID').value == '1' ? document.getElementById('selType0').value : '0';
            f.name.value = document.getElementById('txtName').value;
            f.FType.value = document.getElementById('selType1').value;
            return true;
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="AccountList.aspx">我的流水帐</a> | <a href="UpdateAccount.aspx">记一笔</a> | <a href="FinancialTypeList.aspx">收支类别</a> | <a href="Financial.aspx?r=1">添加类别</a> | <a href="FamilyList.aspx">家庭成员</a> | <a href="AddUpdateFamily.aspx">添加成员</a> | <a href="FriendFinancial.aspx">好友的帐本</a></p>
        <h2>添加收支类别</h2>
        <p><a href="Financial.aspx?r=1">添加子类别</a> | <a href="Financial.aspx?r=0">添加大类</a></p>
        <form id="form1" runat="server" onsubmit="return send(this)">
            <input type="hidden" id="txtID" runat="server" />
            <input type="hidden" name="Type" value="Add" /><input type="hidden" name="ParentID" /><input type="hidden" name="name" /><input type="hidden" name="FType" />
            <p>所属大类：<select id="selType0" runat="server"></select></p>
            <p>收支：<select id="selType1" runat="server"><option value="0">支出</option><option value="1">收入</option></select></p>
            <p>名称：<input type="text" id="txtName" runat="server" maxlength="50" /></p>
            <p><input type="submit" value="添加" /> (结果: 1 成功, 2 名称已存在)</p>
        </form>
    </div>
</body>
</html>

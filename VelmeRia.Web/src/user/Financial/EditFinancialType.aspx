<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditFinancialType.cs" Inherits="VelmeRia.Web.user.Financial.EditFinancialType" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改收支类别</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 页面按 ID / name / FType 接收表单 (原为异步提交)
        function send(f) {
            f.ID.value = document.getElementById('txtID').value;
            f.name.value = document.getElementById('txtName').value;
            f.FType.value = document.getElementById('selType1').value;
            return true;
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="AccountList.aspx">我的流水帐</a> | <a href="UpdateAccount.aspx">记一笔</a> | <a href="FinancialTypeList.aspx">收支类别</a> | <a href="Financial.aspx?r=1">添加类别</a> | <a href="FamilyList.aspx">家庭成员</a> | <a href="AddUpdateFamily.aspx">添加成员</a> | <a href="FriendFinancial.aspx">好友的帐本</a></p>
        <h2>修改收支类别</h2>
        <form id="form1" runat="server" onsubmit="return send(this)">
        <input type="hidden" id="txtYear" runat="server" /><input type="hidden" id="txtDay" runat="server" /><input type="hidden" id="txtID" runat="server" />
            <input type="hidden" name="Type" value="Edit" /><input type="hidden" name="ID" /><input type="hidden" name="name" /><input type="hidden" name="FType" />
            <select id="selType0" runat="server" visible="false"></select>
            <p>收支：<select id="selType1" runat="server"><option value="0">支出</option><option value="1">收入</option></select></p>
            <p>名称：<input type="text" id="txtName" runat="server" maxlength="50" /></p>
            <p><input type="submit" value="保存" /> (结果: 1 成功, 2 名称已存在)</p>
        </form>
    </div>
</body>
</html>

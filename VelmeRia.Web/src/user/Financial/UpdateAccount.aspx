<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdateAccount.aspx.cs" Inherits="VelmeRia.Web.user.Financial.AddUpdateAccount" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= GetDivStr %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 页面按 ETypeN / ETypeT / FType / Money / Family / brith / Note 接收表单 (原为异步提交)
        function v(id) { return document.getElementById(id).value; }
        function send(f) {
            f.ETypeN.value = v('selType0'); f.ETypeT.value = v('selType1') || '0'; f.FType.value = v('selFType');
            f.Money.value = v('txtMoney'); f.Family.value = v('selFamily') || '0'; f.brith.value = v('txtTime'); f.Note.value = v('txtNote');
            f.Type.value = v('txtID') != '' && v('txtID') != '0' ? 'Edit' : 'Add';
            return true;
        }
        // 选类别后按 Type=LoadType 取它的子类别 ("id,name|"; 没有子类别时答整页, 只取 < 之前)
        function loadType(id) {
            var x = new XMLHttpRequest();
            x.open('POST', 'UpdateAccount.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4 || x.status != 200) return;
                var s = document.getElementById('selType1'), p = x.responseText.split('<')[0].split('|');
                s.options.length = 0;
                for (var i = 0; i < p.length; i++) {
                    var k = p[i].indexOf(',');
                    if (k > 0) s.options.add(new Option(p[i].substring(k + 1), p[i].substring(0, k)));
                }
            };
            x.send('Type=LoadType&ID=' + encodeURIComponent(id));
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="AccountList.aspx">我的流水帐</a> | <a href="UpdateAccount.aspx">记一笔</a> | <a href="FinancialTypeList.aspx">收支类别</a> | <a href="Financial.aspx?r=1">添加类别</a> | <a href="FamilyList.aspx">家庭成员</a> | <a href="AddUpdateFamily.aspx">添加成员</a> | <a href="FriendFinancial.aspx">好友的帐本</a></p>
        <h2><%= GetDivStr %></h2>
        <form id="form1" runat="server" onsubmit="return send(this)">
        <input type="hidden" id="txtYear" runat="server" /><input type="hidden" id="txtDay" runat="server" /><input type="hidden" id="txtID" runat="server" />
            <input type="hidden" name="Type" /><input type="hidden" name="ETypeN" /><input type="hidden" name="ETypeT" /><input type="hidden" name="FType" />
            <input type="hidden" name="Money" /><input type="hidden" name="Family" /><input type="hidden" name="brith" /><input type="hidden" name="Note" />
            <p>收支：<select id="selFType" runat="server"><option value="0">支出</option><option value="1">收入</option></select></p>
            <p>日期：<input type="text" id="txtTime" runat="server" /> (如 2024-1-1)</p>
            <p>类别：<select id="selType0" runat="server" onchange="loadType(this.value)"></select> 子类别：<select id="selType1" runat="server"></select></p>
            <p>金额：<input type="text" id="txtMoney" runat="server" /></p>
            <p>家庭成员：<select id="selFamily" runat="server"><option value="0">自己</option></select></p>
            <p>备注：<br /><textarea id="txtNote" runat="server" rows="3" cols="40"></textarea></p>
            <p><input type="submit" value="保存" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EducationAdd.aspx.cs" Inherits="VelmeRia.Web.manage.user.EducationAdd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">添加教育信息</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function v(id) { return document.getElementById(id).value; }
        // 选择学校窗口 (/user/Space/ChooseShool.aspx) 选定后回调
        function setShool(flag, name, id) {
            document.getElementById('txtSchoolName_0').value = name;
            document.getElementById('txtShoolID_0').value = id;
            var x = new XMLHttpRequest();
            x.open('POST', '/user/Space/EducationInfo.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var c = document.getElementById('selAcademy_0'), items = x.responseText.split('|');
                c.length = 0;
                for (var i = 0; i < items.length; i++) {
                    var a = items[i].split(',');
                    if (a.length == 2) c.options[c.length] = new Option(a[1], a[0]);
                }
            };
            x.send('Type=Shool&ShoolID=' + id);
        }
        function chooseShool() {
            window.open('/user/Space/ChooseShool.aspx?r=' + v('txtUserId') + '&DegreeID=' + v('SelType_0') + '&flag=0', 'shool', 'width=500,height=400');
        }
        function save() {
            if (v('txtShoolID_0') == '') { alert('请选择学校'); return false; }
            location.href = 'EducationAdd.aspx?Type=Add&r=' + v('txtUserId') + '&DegreeID=' + v('SelType_0') + '&SchoolID=' + v('txtShoolID_0')
                + '&AcademyID=' + (v('selAcademy_0') || 0) + '&MatriculationYear=' + v('selYear_0');
            return false;
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server" onsubmit="return save();">
    <h3>添加会员教育信息 <a href="EducationList.aspx?r=<%= Request.QueryString["r"] %>">返回</a></h3>
    <input type="hidden" id="txtUserId" runat="server" />
    <input type="hidden" id="txtID" runat="server" />
    <table>
        <tr><td>学历：</td><td><select id="SelType_0" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select></td></tr>
        <tr><td>学校：</td><td><input type="text" id="txtSchoolName_0" runat="server" readonly="readonly" /> <input type="hidden" id="txtShoolID_0" runat="server" />
            <a href="javascript:chooseShool();">选择学校</a></td></tr>
        <tr><td>院系：</td><td><select id="selAcademy_0" runat="server"></select></td></tr>
        <tr><td>入学年份：</td><td><select id="selYear_0" runat="server"></select></td></tr>
        <tr><td></td><td><input type="submit" value="保存" /></td></tr>
    </table>
    </form>
</body>
</html>

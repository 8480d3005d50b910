<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EducationInfo.aspx.cs" Inherits="VelmeRia.Web.user.Space.EducationInfo" EnableEventValidation="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>教育信息</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function $(id) { return document.getElementById(id); }
        function ChooseShool(i) { window.open('ChooseShool.aspx?flag=' + i + '&DegreeID=' + $('SelType_' + i).value, 'shool', 'width=600,height=480,scrollbars=yes'); }
        // 选择学校页选中后回调: 填入学校并载入其院系
        function setShool(i, name, id) {
            $('txtSchoolName_' + i).value = name; $('txtShoolID_' + i).value = id;
            var x = new XMLHttpRequest();
            x.open('POST', 'EducationInfo.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Type=Shool&ShoolID=' + id);
            var a = $('selAcademy_' + i), rows = x.responseText.split('<!DOCTYPE')[0].split('|'); a.length = 0;
            for (var j = 0; j < rows.length; j++) if (rows[j].indexOf(',') > 0) a.options[a.length] = new Option(rows[j].split(',')[1], rows[j].split(',')[0]);
        }
        function DelEdu(i) {
            if ($('txtID_' + i).value != '' && $('txtID_' + i).value != '0') $('txtDelID').value += $('txtID_' + i).value + '|';
            $('txtID_' + i).value = ''; $('txtShoolID_' + i).value = ''; $('txtSchoolName_' + i).value = '';
        }
        // 把各栏拼成 | 分隔的并列列表 (UpdateAddEducation 按此读取)
        function SaveEdu(f) {
            var d = [], s = [], a = [], y = [], id = [];
            for (var i = 0; i < 8; i++) {
                if ($('txtShoolID_' + i).value == '') continue;
                d.push($('SelType_' + i).value); s.push($('txtShoolID_' + i).value); a.push($('selAcademy_' + i).value || 0);
                y.push($('selYear_' + i).value); id.push($('txtID_' + i).value || 0);
            }
            f.DegreeID.value = d.join('|'); f.SchoolID.value = s.join('|'); f.AcademyID.value = a.join('|');
            f.MatriculationYear.value = y.join('|'); f.ID.value = id.join('|'); f.count.value = d.length;
            f.DelID.value = $('txtDelID').value;
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">教育信息</h2>
        <p><a href="UserBase.aspx">基本资料</a> | <a href="UserContact.aspx">联系方式</a> | <a href="EducationInfo.aspx">教育</a> | <a href="UserCareer.aspx">工作</a> | <a href="UserLove.aspx">兴趣</a> | <a href="UserHeadPhoto.aspx">头像</a> | <a href="/user/default.aspx">首页</a></p>
        <%= GetDivStr %>
        <div id="div_Suc" runat="server" visible="false"></div>
        <form id="from1" runat="server">
            <input type="hidden" id="txtCount" runat="server" />
            <input type="hidden" id="txtRes" runat="server" />
            <input type="hidden" id="txtDree" runat="server" />
            <input type="hidden" id="txtDelID" runat="server" />
            <table>
                <tr><td><input type="hidden" id="txtID_0" runat="server" /><input type="hidden" id="txtShoolID_0" runat="server" />
                    <select id="SelType_0" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_0" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(0)">选择学校</a>
                    院系 <select id="selAcademy_0" runat="server"></select> 入学 <select id="selYear_0" runat="server"></select>
                    <a href="javascript:DelEdu(0)">删除</a></td></tr>
                <tr><td><input type="hidden" id="txtID_1" runat="server" /><input type="hidden" id="txtShoolID_1" runat="server" />
                    <select id="SelType_1" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_1" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(1)">选择学校</a>
                    院系 <select id="selAcademy_1" runat="server"></select> 入学 <select id="selYear_1" runat="server"></select>
                    <a href="javascript:DelEdu(1)">删除</a></td></tr>
                <tr><td><input type="hidden" id="txtID_2" runat="server" /><input type="hidden" id="txtShoolID_2" runat="server" />
                    <select id="SelType_2" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_2" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(2)">选择学校</a>
                    院系 <select id="selAcademy_2" runat="server"></select> 入学 <select id="selYear_2" runat="server"></select>
                    <a href="javascript:DelEdu(2)">删除</a></td></tr>
                <tr><td><input type="hidden" id="txtID_3" runat="server" /><input type="hidden" id="txtShoolID_3" runat="server" />
                    <select id="SelType_3" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_3" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(3)">选择学校</a>
                    院系 <select id="selAcademy_3" runat="server"></select> 入学 <select id="selYear_3" runat="server"></select>
                    <a href="javascript:DelEdu(3)">删除</a></td></tr>
                <tr><td><input type="hidden" id="txtID_4" runat="server" /><input type="hidden" id="txtShoolID_4" runat="server" />
                    <select id="SelType_4" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_4" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(4)">选择学校</a>
                    院系 <select id="selAcademy_4" runat="server"></select> 入学 <select id="selYear_4" runat="server"></select>
                    <a href="javascript:DelEdu(4)">删除</a></td></tr>
                <tr><td><input type="hidden" id="txtID_5" runat="server" /><input type="hidden" id="txtShoolID_5" runat="server" />
                    <select id="SelType_5" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_5" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(5)">选择学校</a>
                    院系 <select id="selAcademy_5" runat="server"></select> 入学 <select id="selYear_5" runat="server"></select>
                    <a href="javascript:DelEdu(5)">删除</a></td></tr>
                <tr><td><input type="hidden" id="txtID_6" runat="server" /><input type="hidden" id="txtShoolID_6" runat="server" />
                    <select id="SelType_6" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_6" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(6)">选择学校</a>
                    院系 <select id="selAcademy_6" runat="server"></select> 入学 <select id="selYear_6" runat="server"></select>
                    <a href="javascript:DelEdu(6)">删除</a></td></tr>
                <tr><td><input type="hidden" id="txtID_7" runat="server" /><input type="hidden" id="txtShoolID_7" runat="server" />
                    <select id="SelType_7" runat="server"><option value="1">初中</option><option value="2">高中</option><option value="3">大学</option><option value="4">硕士</option><option value="5">博士</option></select>
                    <input type="text" id="txtSchoolName_7" runat="server" readonly="readonly" /> <a href="javascript:ChooseShool(7)">选择学校</a>
                    院系 <select id="selAcademy_7" runat="server"></select> 入学 <select id="selYear_7" runat="server"></select>
                    <a href="javascript:DelEdu(7)">删除</a></td></tr>
            </table>
        </form>
        <form method="post" action="EducationInfo.aspx" onsubmit="SaveEdu(this)">
            <input type="hidden" name="Type" value="Edit" />
            <input type="hidden" name="DegreeID" /><input type="hidden" name="SchoolID" /><input type="hidden" name="AcademyID" />
            <input type="hidden" name="MatriculationYear" /><input type="hidden" name="ID" /><input type="hidden" name="DelID" /><input type="hidden" name="count" />
            <p><input type="submit" value="保存" /></p>
        </form>
    </div>
</body>
</html>

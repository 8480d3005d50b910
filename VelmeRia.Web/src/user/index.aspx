<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="VelmeRia.Web.user.index" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= SiteNames %></title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        var cityarray = new Array(<%# cityarray %>);
        function setCity(p, c) {
            c.length = 1;
            for (var i = 0; i < cityarray.length; i++)
                if (cityarray[i][0] == p.value) c.options[c.length] = new Option(cityarray[i][2], cityarray[i][1]);
        }
        function doSearch() {
            var v = function (id) { return document.getElementById(id).value; };
            var sex = document.getElementById('Sex1').checked ? 1 : (document.getElementById('Sex0').checked ? 0 : 2);
            location.href = '/user/Search.aspx?pr=' + v('pr') + '&City=' + v('City') + '&Begin=' + v('selBegin') + '&End=' + v('selEnd')
                + '&Sex=' + sex + '&TX=' + (document.getElementById('TX').checked ? 1 : 0);
        }
    </script>
</head>
<body>
    <h1 id="pagetitle" runat="server"><%= SiteNames %></h1>
    <div id="t1" runat="server"></div>
    <div id="div_Suc" runat="server" visible="false"></div>
    <div id="div_Error" runat="server" visible="false" class="error"></div>

    <div style="float:left;width:260px;margin:8px;">
        <h3>会员登录</h3>
        <form method="post" action="/user/login.aspx">
            <p>Email：<br /><input type="text" name="TxtLogEmail" /></p>
            <p>密码：<br /><input type="password" name="TxtLogPassword" /></p>
            <p><label><input type="checkbox" name="ChbLogAuto" /> 下次自动登录</label></p>
            <p><input type="submit" value="登录" /> <a href="/user/retrieve.aspx">忘记密码?</a></p>
        </form>
        <p>还没有帐号? <a href="/Register.aspx">马上注册</a></p>

        <h3>找朋友</h3>
        <form id="Form1" runat="server">
            <p>性别：<label><input type="radio" name="Sex" id="Sex2" checked="checked" />不限</label>
                <label><input type="radio" name="Sex" id="Sex1" />男</label>
                <label><input type="radio" name="Sex" id="Sex0" />女</label></p>
            <%-- 年龄选项用 DataSource 给出: Mono 的 HtmlSelect 在 DataBind 时会清掉标记里写的选项 --%>
            <p>年龄：<select id="selBegin" runat="server" DataTextField="Text" DataValueField="Value"
                    DataSource='<%# new ListItem[] { new ListItem("不限", "0"), new ListItem("18"), new ListItem("22"), new ListItem("26"), new ListItem("30"), new ListItem("35"), new ListItem("40"), new ListItem("50") } %>'></select> 到
                <select id="selEnd" runat="server" DataTextField="Text" DataValueField="Value"
                    DataSource='<%# new ListItem[] { new ListItem("不限", "0"), new ListItem("22"), new ListItem("26"), new ListItem("30"), new ListItem("35"), new ListItem("40"), new ListItem("50"), new ListItem("60") } %>'></select></p>
            <p>地区：<select id="pr" onchange="setCity(this, document.getElementById('City'))"><option value="0">省份</option><%# province %></select>
                <select id="City"><option value="0">城市</option></select></p>
            <p><label><input type="checkbox" id="TX" /> 只看有头像的</label></p>
            <p><input type="button" value="搜索" onclick="doSearch()" /></p>
        </form>
    </div>

    <div style="margin-left:290px;padding:8px;">
        <h3>推荐会员</h3>
        <ul id="RecUser" runat="server"></ul>
        <h3 style="clear:both;">最新心情</h3>
        <%= miniblogList() %>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="VelmeRia.Web.user.Search" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>找朋友</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        var cityarray = new Array(<%# cityarray %>);
        function $(id) { return document.getElementById(id); }
        function setCity(p, c) {
            c.length = 1;
            for (var i = 0; i < cityarray.length; i++)
                if (cityarray[i][0] == p.value) c.options[c.length] = new Option(cityarray[i][2], cityarray[i][1]);
        }
        // 条件放回表单: 城市、年龄、性别取自隐藏域
        function init() {
            setCity($("pr"), $("City"));
            $("City").value = $("txtCity").value;
            $("selBegin").value = $("txtBegin").value;
            $("selEnd").value = $("txtEnd").value;
            $("Sex" + $("txtSex").value).checked = true;
        }
        function doSearch() {
            var sex = $("Sex1").checked ? 1 : ($("Sex0").checked ? 0 : 2);
            location.href = "/user/Search.aspx?pr=" + $("pr").value + "&City=" + $("City").value + "&Begin=" + $("selBegin").value + "&End=" + $("selEnd").value
                + "&Sex=" + sex + "&TX=" + ($("CheTX").checked ? 1 : 0) + "&Us=" + encodeURIComponent($("txtUs").value);
        }
    </script>
</head>
<body onload="init()">
    <h2 id="pagetitle" runat="server">找朋友</h2>
    <form id="Form1" runat="server">
        <input type="hidden" id="txtCity" runat="server" />
        <input type="hidden" id="txtBegin" runat="server" />
        <input type="hidden" id="txtEnd" runat="server" />
        <input type="hidden" id="txtSex" runat="server" />
        <input type="hidden" id="txtUs" runat="server" />
        <p>性别：<label><input type="radio" name="Sex" id="Sex2" checked="checked" />不限</label>
            <label><input type="radio" name="Sex" id="Sex1" />男</label>
            <label><input type="radio" name="Sex" id="Sex0" />女</label></p>
        <p>年龄：<select id="selBegin" runat="server">
                <option value="0">不限</option><option>18</option><option>22</option><option>26</option><option>30</option><option>35</option><option>40</option><option>50</option>
            </select> 到
            <select id="selEnd" runat="server">
                <option value="0">不限</option><option>22</option><option>26</option><option>30</option><option>35</option><option>40</option><option>50</option><option>60</option>
            </select></p>
        <p>地区：<select id="pr" onchange="setCity(this, $('City'))"><option value="0">省份</option><%# province %></select>
            <select id="City"><option value="0">城市</option></select></p>
        <p><label><input type="checkbox" id="CheTX" runat="server" /> 只看有头像的</label></p>
        <p><input type="button" value="搜索" onclick="doSearch()" /></p>
        <p class="error"><%= title %></p>
        <ul>
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <li>
                        <a href="/user/space/<%= space %>?r=<%# Eval("UserID") %>"><img src="<%# Eval("Photo") %>" alt="" /></a>
                        <a href="/user/space/<%= space %>?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a>
                        <%# Eval("brith") %> <%# Eval("ProvinceName") %> <%# Eval("CityName") %>
                        <p><%# Server.HtmlEncode(Eval("Favourite").ToString()) %></p>
                        <%# gUser > 0 && (int)Eval("UserID") != gUser ? "<a href=\"/user/Letter/WriteLetter.aspx?UserID=" + Eval("UserID") + "\">发送私信</a>" : "" %>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server" class="pagination"></div>
    </form>
</body>
</html>

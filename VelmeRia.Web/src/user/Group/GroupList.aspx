<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupList.aspx.cs" Inherits="VelmeRia.Web.user.Group.GroupList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a> | <a href="calrania.aspx">群组话题</a> | <a href="step1.aspx">创建群组</a></p>
        <h2 id="pagetitle" runat="server">所有群组</h2>
        <form id="form1" runat="server" onsubmit="location.href='grouplist.aspx?GroupName='+encodeURIComponent(document.getElementById('Key').value);return false;">
            <p><input type="text" id="Key" runat="server" /> <input type="submit" value="搜索群组" /></p>
        </form>
        <p id="P_Result" runat="server"></p>
        <ul class="groups">
            <asp:Repeater ID="Rpt_GroupList" runat="server">
                <ItemTemplate>
                    <li style="clear:both;">
                        <a href="group.aspx?GroupID=<%# Eval("GroupID") %>"><img src="<%# GetGroupHead(Convert.ToString(Eval("Portrait"))) %>" alt="" style="float:left;width:48px;margin-right:8px;" /></a>
                        <h4><a href="group.aspx?GroupID=<%# Eval("GroupID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("GroupName"))) %></a></h4>
                        <p><%# Eval("Members") %> 个成员</p>
                        <p><%# getBulletin(Eval("Bulletin")) %></p>
                        <%# getOp(Eval("GroupID")) %>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivResult" runat="server"></div>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

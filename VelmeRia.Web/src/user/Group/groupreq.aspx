<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="groupreq.aspx.cs" Inherits="VelmeRia.Web.user.Group.groupreq" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组邀请</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function answer(type, groupid, li) {
            var x = new XMLHttpRequest(); x.open('GET', '/Inc/Ajax/DelGroupMemAjax.aspx?Type=' + type + '&groupid=' + groupid, true);
            x.onload = function () { document.getElementById(li).innerHTML = x.responseText; }; x.send();
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a></p>
        <h2 id="pagetitle" runat="server">群组邀请 (<asp:Label ID="Lit_Cnt" runat="server" />)</h2>
        <form id="form1" runat="server">
        <p>你有 <asp:Label ID="Lit_Cnt1" runat="server" /> 个群组邀请</p>
        <ul class="requests">
            <asp:Repeater ID="Rpt_RequestList" runat="server">
                <ItemTemplate>
                    <li id="req<%# Eval("ID") %>" style="clear:both;">
                        <a href="group.aspx?GroupID=<%# Eval("GroupID") %>"><img src="<%# GetGroupHead(Convert.ToString(Eval("Portrait"))) %>" alt="" style="float:left;width:48px;margin-right:8px;" /></a>
                        <p><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a> 邀请你加入群组
                            <a href="group.aspx?GroupID=<%# Eval("GroupID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("GroupName"))) %></a></p>
                        <p><%# getPostscript(Eval("Postscript")) %></p>
                        <p><a href="/Inc/Ajax/DelGroupMemAjax.aspx?Type=AcceptGroup&amp;groupid=<%# Eval("GroupID") %>" onclick="answer('AcceptGroup',<%# Eval("GroupID") %>,'req<%# Eval("ID") %>');return false;">接受</a>
                            <a href="/Inc/Ajax/DelGroupMemAjax.aspx?Type=IgnoreGroup&amp;groupid=<%# Eval("GroupID") %>" onclick="answer('IgnoreGroup',<%# Eval("GroupID") %>,'req<%# Eval("ID") %>');return false;">忽略</a></p>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        </form>
    </div>
</body>
</html>

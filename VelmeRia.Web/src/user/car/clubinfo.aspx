<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="club.aspx.cs" Inherits="VelmeRia.Web.user.car.club" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function Confirm(a, msg, title, fn) { if (confirm(msg.replace(/<[^>]*>/g, ''))) fn(); }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server"><asp:Literal ID="Lit_name" runat="server"></asp:Literal> <asp:Literal ID="Lit_Type" runat="server"></asp:Literal></h2>
        <p><span class="notice-title">公告：</span><asp:Literal ID="Lit_clubAnnounce" runat="server"></asp:Literal></p>
        <ul id="ul_Op" runat="server" class="actions"></ul>
        <div><asp:Literal ID="Li_clubDesc" runat="server"></asp:Literal></div>
        <form id="form1" runat="server">
        <h3>成员 (<asp:Literal ID="Lit_UCnt" runat="server"></asp:Literal>) <a id="A_AllMember" runat="server">全部成员</a></h3>
        <ul class="members">
            <asp:Repeater ID="Rpt_MemberList" runat="server">
                <ItemTemplate>
                    <li><a href="/user/space/?r=<%# Eval("UserID") %>"><img src="<%# getHead(Eval("FilePath"), Eval("UserID")) %>" alt="" /></a>
                        <a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a> <%# getGradeName(Eval("UserID")) %> <%# Eval("Name") %></li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <h3>管理员</h3>
        <ul>
            <asp:Repeater ID="Rpt_ClubAdminList" runat="server">
                <ItemTemplate><li><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a> <%# Eval("Name") %></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <h3>活动 (<asp:Literal ID="Lit_Cnt" runat="server"></asp:Literal>) <a id="atcadd" runat="server">发起活动</a></h3>
        <ul>
            <asp:Repeater ID="Rpt_AtcList" runat="server">
                <ItemTemplate><li><a href="atc.aspx?id=<%# Eval("HID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("HName"))) %></a> <span class="time"><%# Eval("StartTime", "{0:yyyy-MM-dd}") %> - <%# Eval("EndTime", "{0:yyyy-MM-dd}") %></span> <%# Server.HtmlEncode(Convert.ToString(Eval("HADDress"))) %></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server"></div>
        <h3>活动相册</h3>
        <asp:DataList ID="myalbum" runat="server">
            <ItemTemplate><%# Eval("d") %></ItemTemplate>
        </asp:DataList>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="step2.aspx.cs" Inherits="VelmeRia.Web.user.car.step2" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会成员</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function Confirm(a, msg, title, fn) { if (confirm(msg.replace(/<[^>]*>/g, ''))) fn(); }
        function CarStartOp(type, clubid, userid) {
            var x = new XMLHttpRequest();
            x.open('GET', '/Inc/Ajax/CarOpAjax.aspx?Type=' + type + '&clubid=' + clubid + '&userid=' + userid, true);
            x.onload = function () { location.reload(); };
            x.send(null);
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <h2 id="pagetitle" runat="server">车友会成员：<em id="H_clubName" runat="server"></em></h2>
        <ul>
            <li id="Li_Step1" runat="server">第一步：车友会信息</li>
            <li id="Li_Step2" runat="server">第二步：车友会成员</li>
            <li id="Li_Step3" runat="server">完成</li>
        </ul>
        <div id="div_Suc" runat="server" visible="false"></div>
        <form id="form1" runat="server">
            <p>显示：<asp:DropDownList ID="State" runat="server" onchange="location.href='step2.aspx?id='+document.getElementById('Hid_ClubID').value+'&amp;type='+this.value;">
                <asp:ListItem Value="0">全部成员</asp:ListItem>
                <asp:ListItem Value="1">已通过</asp:ListItem>
                <asp:ListItem Value="2">待审核</asp:ListItem>
            </asp:DropDownList></p>
            <table>
                <tr><th>成员</th><th>地区</th><th>操作</th></tr>
                <asp:Repeater ID="Rpt_clubuserlist" runat="server">
                    <ItemTemplate>
                        <tr><td><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a></td>
                            <td><%# Eval("Name") %></td>
                            <td><%# getOp(Eval("UserID"), Eval("UserName"), Eval("isAdmin"), Eval("State")) %></td></tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
            <asp:HiddenField ID="Hid_ClubID" runat="server" />
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

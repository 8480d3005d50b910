<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="memberlist.aspx.cs" Inherits="VelmeRia.Web.user.car.memberlist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会成员</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function friendOp(option, id, done) {
            var x = new XMLHttpRequest(); x.open('POST', '/user/friend/friendAjax.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = done; x.send('Option=' + option + '&FriendID=' + id);
        }
        function AddFriend(id, name, head, li) { friendOp('ApplyFrd', id, function () { document.getElementById(li).innerHTML = '等待好友验证'; }); }
        function Greet(id, name, head) { friendOp('Greet', id, function () { alert('已向 ' + name + ' 打招呼'); }); }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <p><a id="A_ReturnClub" runat="server">返回车友会</a></p>
        <h2 id="pagetitle" runat="server"><asp:Literal ID="Lit_name" runat="server"></asp:Literal> <a id="A_ClubMember" runat="server">成员</a> (<asp:Literal ID="Lit_ClubMemCnt" runat="server"></asp:Literal>)</h2>
        <form id="form1" runat="server">
        <ul class="members">
            <asp:Repeater ID="Rpt_ClubMemList" runat="server">
                <ItemTemplate>
                    <li style="clear:both;">
                        <a href="/user/space/?r=<%# Eval("UserID") %>"><img src="<%# getHead(Eval("FilePath"), Eval("UserID")) %>" alt="" style="float:left;margin-right:8px;" /></a>
                        <h4><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a></h4>
                        <p><%# getBlog(Eval("UserID")) %></p>
                        <table><%# getSchool(Eval("UserID")) %></table>
                        <ul class="actions"><%# getOp(Eval("UserID"), Eval("UserName"), Eval("FilePath")) %></ul>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <asp:HiddenField ID="Hid_ClubID" runat="server" />
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

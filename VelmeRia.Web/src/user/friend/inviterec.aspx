<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="inviterec.aspx.cs" Inherits="VelmeRia.Web.user.friend.inviterec" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>邀请记录</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">邀请记录</h2>
    <p>已接受 <asp:Literal ID="LtrConfirmCount" runat="server" /> 个, 待接受 <asp:Literal ID="LtrPendingCount" runat="server" /> 个 |
        <asp:HyperLink ID="HlkLink" runat="server" /></p>
    <form id="form1" runat="server">
        <h3><asp:Literal ID="LtrCaption" runat="server" /></h3>
        <ul>
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <li>
                        <%# Server.HtmlEncode(Eval("Email").ToString()) %>
                        <span class="time">邀请于 <%# Eval("PostTime", "{0:yyyy-MM-dd HH:mm}") %></span>
                        <%# showr ? "<a href=\"invite.aspx?r=" + Server.UrlEncode(Eval("Email").ToString()) + "\">再次邀请</a>"
                            : "已接受 <span class=\"time\">" + Eval("ReplyTime", "{0:yyyy-MM-dd HH:mm}") + "</span> <a href=\"/user/space/?r=" + Eval("FriendID") + "\">" + Server.HtmlEncode(Eval("UserName").ToString()) + "</a>" %>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server" class="pagination"></div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="frdconfirm.aspx.cs" Inherits="VelmeRia.Web.user.friend.frdconfirm" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>好友请求</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function reply(rid, option) {
            var x = new XMLHttpRequest();
            x.open("POST", "/user/friend/friendAjax.aspx", true);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.onreadystatechange = function () {
                if (x.readyState == 4) document.getElementById("req_" + rid).innerHTML = x.responseText == "1" ? (option == "Accept" ? "已加为好友" : "已拒绝") : "操作失败";
            };
            x.send("Option=" + option + "&RID=" + rid);
        }
    </script>
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server">好友请求</h2>
    <form id="form1" runat="server">
        <h3><asp:Literal ID="LtrTitle" runat="server" /></h3>
        <ul>
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <li>
                        <a href="/user/space/?r=<%# Eval("Demander") %>"><img src="<%# GetSmallHeadPic(Eval("FilePath"), 1, (int)Eval("Demander")) %>" alt="" /></a>
                        <a href="/user/space/?r=<%# Eval("Demander") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a> 想加你为好友
                        <span class="time"><%# Eval("PostTime", "{0:yyyy-MM-dd HH:mm}") %></span>
                        <span id="req_<%# Eval("ID") %>">
                            <input type="button" value="接受" onclick="reply(<%# Eval("ID") %>, 'Accept')" />
                            <input type="button" value="拒绝" onclick="reply(<%# Eval("ID") %>, 'Refuse')" />
                        </span>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server" class="pagination"></div>
    </form>
</body>
</html>

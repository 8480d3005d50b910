<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="list.cs" Inherits="VelmeRia.Web.user.friend.list" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>好友列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function ajax(method, url, data, done) {
            var x = new XMLHttpRequest();
            x.open(method, url, true);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.onreadystatechange = function () { if (x.readyState == 4) done(x.responseText); };
            x.send(data);
        }
        function HideAlertBox() { document.getElementById("AlertBox").style.display = "none"; }
        // 删除好友: 确认框内容取自 getAlertBoxContent (标题||说明||按钮), 确定后由 friendAjax 删除
        function DelFriend(id) {
            ajax("GET", "/Inc/Ajax/getAlertBoxContent.aspx?type=DelUser&id=" + id, null, function (r) {
                var p = r.split("||"), box = document.getElementById("AlertBox");
                box.innerHTML = "<h4>" + p[0] + "</h4><p>" + p[1] + "</p><p>" + p[2] + "</p>";
                box.style.display = "block";
                box.getElementsByTagName("input")[0].onclick = function () {
                    ajax("POST", "/user/friend/friendAjax.aspx", "Option=Delete&FriendID=" + id, function (d) {
                        if (d == "1") location.reload(); else box.innerHTML = "删除失败";
                    });
                };
            });
        }
    </script>
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/frdconfirm.aspx">好友请求</a> | <a href="/user/friend/search.aspx">找朋友</a> | <a href="/user/friend/finder.aspx">从MSN/GTalk找</a> | <a href="/user/friend/invite.aspx">邀请朋友</a> | <a href="/user/friend/inviterec.aspx?a=pending">邀请记录</a></p>
    <h2 id="pagetitle" runat="server"><%# Server.HtmlEncode(appt) %>的好友</h2>
    <p><img id="ImgPortrait" runat="server" src="" alt="" /> 共 <asp:Literal ID="LtrCount" runat="server" /> 个好友</p>
    <form method="get" action="list.aspx">
        <p><input type="hidden" name="r" value="<%# myid %>" /><input type="hidden" name="a" value="search" />
            <input type="text" name="n" value="<%# Server.HtmlEncode(schname) %>" /> <input type="submit" value="查找好友" /></p>
    </form>
    <ul>
        <li<%# bsel ? " class=\"current\"" : "" %>><a href="list.aspx?r=<%# myid %>">所有好友</a></li>
    </ul>
    <ul id="UlStatNet" runat="server"></ul>
    <div id="AlertBox" style="display:none;border:1px solid #ccc;padding:8px;width:300px;"></div>
    <form id="form1" runat="server">
        <ul>
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <li>
                        <a href="/user/space/?r=<%# Eval("UserID") %>"><img src="<%# GetSmallHeadPic(Eval("PortraitDir"), 1, (int)Eval("UserID")) %>" alt="" /></a>
                        <a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a>
                        <a href="list.aspx?r=<%# myid %>&amp;a=network&amp;n=<%# Eval("Network") %>">(<%# Server.HtmlEncode(Eval("NetworkName").ToString()) %>)</a>
                        <span class="time">加为好友于 <%# Eval("AddTime", "{0:yyyy-MM-dd}") %></span>
                        <p><%# ShowLastMiniBlog(Eval("MiniBlog"), Eval("MiniBlogTime")) %></p>
                        <p>
                            <a href="/user/Letter/WriteLetter.aspx?UserID=<%# Eval("UserID") %>">发送私信</a>
                            <a href="list.aspx?r=<%# Eval("UserID") %>">查看好友</a>
                            <%# myid == UserID ? "<a href=\"javascript:DelFriend(" + Eval("UserID") + ");\">删除好友</a>" : "" %>
                        </p>
                    </li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server" class="pagination"></div>
    </form>
</body>
</html>

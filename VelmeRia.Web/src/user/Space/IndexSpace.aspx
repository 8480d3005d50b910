<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="indexspace.aspx.cs" Inherits="VelmeRia.Web.user.Space.IndexSpace" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= Server.HtmlEncode(userName) %> 的个人主页</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 删除自己的一条动态 (同一天同类的动态一并删除), 然后刷新
        function DelUserLog(id, time, type) {
            if (!confirm("确定删除这条动态?")) return;
            var x = new XMLHttpRequest();
            x.open("POST", "/user/Space/FeedList.aspx", false);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.send("Type=DelLog&ID=" + id + "&time=" + encodeURIComponent(time) + "&Actiontype=" + type);
            location.reload();
        }
        var ajControl = { smallInnerImg: function (id, w, h) {
            var imgs = document.getElementById(id).getElementsByTagName('img');
            for (var i = 0; i < imgs.length; i++) { imgs[i].style.maxWidth = w + 'px'; imgs[i].style.maxHeight = h + 'px'; }
        } };
        function friendAjax(data) {
            var x = new XMLHttpRequest();
            x.open('POST', '/user/friend/friendAjax.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send(data);
            return x.responseText;
        }
        function AddFriend(uid) { alert(friendAjax('Option=ApplyFrd&FriendID=' + uid) == '1' ? '已发送好友请求' : '操作失败'); }
        // 留言板: Inc/Ajax/LeaveWord.aspx 留言 (Type=Msg) 或删除 (Type=DelMsg) 后返回新的留言框
        function LeaveWord(data) {
            var x = new XMLHttpRequest();
            x.open('POST', '/Inc/Ajax/LeaveWord.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send(data + '&flag=false');
            if (x.responseText == '1') alert('只有好友才能留言');
            else if (x.responseText != '' || data.indexOf('Type=DelMsg') == 0) document.getElementById('divWord').innerHTML = x.responseText;
        }
        function AddMsg() {
            var c = document.getElementById('txtContent').value;
            if (c != '') LeaveWord('Type=Msg&r=<%= myid %>&IsFriend=<%= IsFriend %>&Content=' + encodeURIComponent(c));
        }
        function DelMsg(id, uid, isFriend) { if (confirm('确定删除这条留言?')) LeaveWord('Type=DelMsg&ID=' + id + '&r=' + uid + '&IsFriend=' + isFriend); }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="/user/Space/index.aspx">我的主页</a> | <a href="/user/Space/UserBase.aspx">编辑资料</a></p>
        <input type="hidden" id="txtUserName" runat="server" />
        <input type="hidden" id="txtProvince" runat="server" />
        <input type="hidden" id="txtSpace" runat="server" />
        <input type="hidden" id="txtMsg" runat="server" />
        <h2 id="pagetitle" runat="server"><%= Server.HtmlEncode(userName) %> <%= Server.HtmlEncode(Province) %></h2>
        <div style="float:left;width:220px;">
            <p><img src="<%= Photo %>" alt="" /></p>
            <% if (myid != UserID) { %>
            <ul>
                <% if (IsFriend == 0) { %><li><a href="javascript:AddFriend(<%= myid %>)">加为好友</a></li><% } %>
                <% if (IsFriend == 3) { %><li>等待好友验证</li><% } %>
                <% if (IsFriend == 4) { %><li><a href="/user/friend/frdconfirm.aspx">处理好友请求</a></li><% } %>
                <% if (IsFriend == 2) { %><li><a href="/user/pokeCommonality.aspx?Id=<%= myid %>&amp;username=<%= Server.UrlEncode(userName) %>">打招呼</a></li><% } %>
                <li><a href="/user/Letter/WriteLetter.aspx?r=<%= myid %>">发站内信</a></li>
                <% if (Strhref != "") { %><li><a href="<%= Strhref %>">查看头像相册</a></li><% } %>
            </ul>
            <% } %>
            <% if (txtSpace.Value == "false") { %>
            <p>由于隐私设置，你不能查看 <%= Server.HtmlEncode(userName) %> 的完整主页。</p>
            <% } else { %>
            <ul><%= Number %></ul>
            <h3>好友 (<%= FriendNum %>) <a href="/user/Space/Spacefriend.aspx?r=<%= myid %>">全部</a></h3>
            <asp:Repeater ID="RptFriend" runat="server">
                <ItemTemplate><p><a href="/user/Space/index.aspx?r=<%# Eval("UserID") %>"><img src="<%# Eval("FilePath") %>" alt="" width="50" /> <%# Eval("UserName") %></a></p></ItemTemplate>
            </asp:Repeater>
            <h3>群组</h3>
            <div id="divGroup" runat="server"></div>
            <% } %>
        </div>
        <div style="margin-left:240px;<%= txtSpace.Value == "false" ? "display:none;" : "" %>">
            <asp:Repeater ID="RptUserInfo" runat="server">
                <ItemTemplate><h3>基本信息</h3><table><%# Eval("Info") %></table></ItemTemplate>
            </asp:Repeater>
            <% if (Career != "") { %><h3>联系方式</h3><table id="contact"><%= Career %></table><% } %>
            <% if (Contact != "") { %><h3>个人信息</h3><table><%= Contact %></table><% } %>
            <dl><%= Shool %></dl>
            <% if (flag) { %><h3>工作信息</h3><% } %>
            <asp:Repeater ID="RptCareer" runat="server">
                <ItemTemplate><p><%# Eval("Career") %> <a href="/user/Space/Search.aspx?r[0]=Company&amp;r[1]=<%# Eval("Temp") %>"><%# Eval("Company") %></a> <%# Eval("Time") %><br /><%# Eval("Description") %></p></ItemTemplate>
            </asp:Repeater>
            <div id="minifeed" runat="server"><h3>动态</h3><div id="feedlist" runat="server"></div></div>
            <h3>心情日记 (<%= BlogNum %>)</h3>
            <asp:Repeater ID="RptBlog" runat="server">
                <ItemTemplate><p><%# Eval("Content") %> <span class="time"><%# Eval("Time") %></span></p></ItemTemplate>
            </asp:Repeater>
            <h3>日志</h3>
            <asp:Repeater ID="RptRss" runat="server"><ItemTemplate></ItemTemplate></asp:Repeater>
            <%= Rss %>
            <h3>相册</h3>
            <asp:Repeater ID="RptPhoto" runat="server">
                <ItemTemplate><p><a href="/user/Album/AlbumView.aspx?r=<%# Eval("AlbumID") %>"><img src="<%# Eval("FilePath") %>" alt="" /> <%# Eval("Title") %></a> <%# Eval("Time") %></p></ItemTemplate>
            </asp:Repeater>
            <h3>分享 (<%= ShareNum %>)</h3>
            <asp:Repeater ID="RptShare" runat="server">
                <ItemTemplate><p class="<%# Eval("Css") %>"><a href="/user/share/LinkTo.aspx?Id=<%# Eval("ShareType").ToString() == "1" ? Eval("ID") : Eval("CaseID") %>&amp;type=<%# Eval("ShareType") %>&amp;userid=<%# Eval("UserID") %>"><%# Eval("Title") %></a> <%# Eval("Time") %></p></ItemTemplate>
            </asp:Repeater>
            <h3>喜欢的电影</h3>
            <asp:Repeater ID="RptMovie" runat="server">
                <ItemTemplate><p><a href="/user/Movie/Movie.aspx?r=<%# Eval("MovieID") %>"><%# Eval("Title") %></a> <%# Eval("Comment") %></p></ItemTemplate>
            </asp:Repeater>
            <div id="divWord" runat="server"></div>
            <p><a href="/user/leaveword/board.aspx?r=<%= myid %>">查看全部留言</a></p>
        </div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PhotoView.aspx.cs" Inherits="VelmeRia.Web.user.Album.PhotoView" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>照片</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 执行 /Inc/Ajax/photooperator.aspx 返回的脚本
        function AddFriend(uid, name, pic, li) {
            var x = new XMLHttpRequest();
            x.open('POST', '/user/friend/friendAjax.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Option=ApplyFrd&FriendID=' + uid);
            document.getElementById(li).innerHTML = x.responseText == '1' ? '等待好友验证' : '请求失败';
        }
        function setFloatBox(msg) { alert(msg); }
        function setConfirmMSG(msg) { alert(msg); }
        function closeFloatBox() { }
        function closeConfirm() { }
        function photoOp(url, body) {
            var x = new XMLHttpRequest();
            x.open(body ? 'POST' : 'GET', url, false);
            if (body) x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send(body || null);
            return x.responseText;
        }
        function opLink(a) {
            if (!confirm(a.innerHTML + '?')) return;
            eval(photoOp(a.getAttribute('rel')));
            location.reload();
        }
        function DelPhoto(id, albumId) {
            if (!confirm('确定删除这张照片?')) return;
            var t = photoOp('/Inc/Ajax/photooperator.aspx?action=del&r=' + id);
            if (t) eval(t); else location.href = 'Albumview.aspx?r[1]=' + albumId;
        }
        function ReComment(commentId) {
            var c = prompt('回复内容');
            if (c) eval(photoOp('/Inc/Ajax/photooperator.aspx?action=recomment', 'CommentID=' + commentId + '&Content=' + encodeURIComponent(c)));
        }
        var Album = { Photo: {
            quanren: function (id) {
                document.getElementById('quanbox').innerHTML = photoOp('/Inc/Ajax/photooperator.aspx?action=quanquanbox&r=' + id + '&x=0&y=0&w=100&h=100');
            },
            quanrenformSelect: function () {
                var f = document.forms['quanren'], boxes = f.quanren_friend, n = [];
                if (!boxes.length) boxes = [boxes];
                for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) n.push(boxes[i].getAttribute('key'));
                f.n.value = n.join(',');
            },
            quanrenformSearch: function () {
                var f = document.forms['quanren'], boxes = f.quanren_friend;
                if (!boxes.length) boxes = [boxes];
                for (var i = 0; i < boxes.length; i++) boxes[i].parentNode.style.display = boxes[i].value.indexOf(f.name.value) >= 0 ? '' : 'none';
            },
            quanrenformSubmit: function () {
                var f = document.forms['quanren'], n = f.n.value.split(',');
                for (var i = 0; i < n.length; i++) {
                    if (n[i] == '') continue;
                    photoOp('/Inc/Ajax/photooperator.aspx?action=quan&r=' + f.r.value + '&x=' + f.x.value + '&y=' + f.y.value + '&w=' + f.w.value + '&h=' + f.h.value + '&u=' + f.u.value + '&n=' + n[i]);
                }
                location.reload();
            },
            quanrenformCancle: function () { document.getElementById('quanbox').innerHTML = ''; }
        } };
    </script>
</head>
<body>
    <div style="margin:8px;">
        <div id="pagetitle" runat="server">
            <span id="imghead" runat="server"></span>
            <h2 id="h2title" runat="server"></h2>
            <span id="returnaction" runat="server"></span>
        </div>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <div class="success"><%= sucMSG %></div>
        <div id="toc" runat="server">
            <p>第 <%= photoTheNumber %> 张 / 共 <%= AbInf.ImagesCount %> 张
                | <a href="PhotoView.aspx?r[0]=<%= prePhotoID %>&amp;r[1]=<%= r[1] %>&amp;r=<%= R %>">上一张</a>
                | <a href="PhotoView.aspx?r[0]=<%= nextPhotoID %>&amp;r[1]=<%= r[1] %>&amp;r=<%= R %>">下一张</a>
                | <a href="<%= LinkUrl %>?r[0]=<%= AbInf.UserID %>&amp;r[1]=<%= AbInf.AlbumID %>">返回相册</a>
                | <a href="<%= orgPhotoPath %>" target="_blank">查看原始图像</a>
                <% if (Phi.UploadUser == UserID) { %>| <a href="PhotoEdit.aspx?r=<%= AbInf.AlbumID %>">编辑照片</a>
                | <a href="javascript:DelPhoto(<%= Phi.PhotoID %>, <%= AbInf.AlbumID %>);">删除照片</a><% } %>
                <% if (UserID != 0) { %>| <a href="javascript:Album.Photo.quanren(<%= Phi.PhotoID %>);">圈人</a><% } %></p>
        </div>
        <div id="quanbox"></div>
        <div id="awrap" runat="server"></div>
        <div id="wrap" runat="server">
            <p><a href="PhotoView.aspx?r[0]=<%= nextPhotoID %>&amp;r[1]=<%= r[1] %>&amp;r=<%= R %>"><img src="<%= photoPath %>" alt="<%= Server.HtmlEncode(PhotoTitle) %>" title="<%= Server.HtmlEncode(PhotoTitle) %>" /></a></p>
            <p><%= Server.HtmlEncode(Phi.Description ?? "") %></p>
            <div id="quanview" runat="server"></div>
        </div>
        <div id="photoabout" runat="server">
            <h3>评论</h3>
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <div id="comment-<%# Eval("ID") %>" class="comment">
                        <img src="<%# GetSmallHeadPic(Eval("FilePath")) %>" alt="" width="30" />
                        <a href="/user/Album/photos.aspx?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a>
                        (<%# getArea(Eval("Province")) %>) <%# Eval("PostTime") %>
                        <a href="javascript:ReComment(<%# Eval("ID") %>);">回复</a>
                        <a href="javascript:void(0);" <%# Eval("availDel") %> rel="/Inc/Ajax/photooperator.aspx?action=delcomment&amp;commentid=<%# Eval("ID") %>" onclick="opLink(this);">删除</a>
                        <div class="content"><%# Server.HtmlEncode(Convert.ToString(Eval("Content"))) %>
                            <script src="/Inc/Ajax/photooperator.aspx?action=commentlist&amp;commentid=<%# Eval("ID") %>" type="text/javascript"></script></div>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <div id="DivPage" runat="server"></div>
            <% if (UserID != 0) { %>
            <form method="post" action="PhotoCommentAdd.aspx?r=<%= Phi.PhotoID %>">
                <p><textarea name="body" rows="3" cols="50"></textarea></p>
                <p><input type="submit" value="发表评论" /></p>
            </form>
            <% } %>
        </div>
    </div>
    <script type="text/javascript">
        // 服务端输出的 rev 链接: 删除圈人/评论, 回复评论
        var links = document.getElementsByTagName('a');
        for (var i = 0; i < links.length; i++) {
            var rev = links[i].getAttribute('rev');
            if (rev == 'plsodelete' || rev == 'DelComment') links[i].onclick = function () { opLink(this); };
            if (rev == 'ReComment') links[i].onclick = function () { ReComment(this.getAttribute('rel').split('commentid=')[1]); };
        }
    </script>
</body>
</html>

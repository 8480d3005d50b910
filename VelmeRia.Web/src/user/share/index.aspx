<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="VelmeRia.Web.user.share.index" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>分享</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function ajax(url) {
            var x = new XMLHttpRequest();
            x.open('GET', url, false);
            x.send(null);
            return x.responseText;
        }
        function DelShareID(id, uid) {
            if (!confirm('确定删除该分享?')) return;
            ajax('index.aspx?action=del&Id=' + id + '&uid=' + uid);
            location.reload();
        }
        function ShowShareDiv(type, id, title, url, desc, uid) {
            location.href = 'ShareCommonality.aspx?type=' + type + '&Id=' + id + '&title=' + encodeURIComponent(title)
                + '&url=' + encodeURIComponent(url) + '&content=' + encodeURIComponent(desc) + '&linkUserID=' + uid;
        }
        function showCommentContent(id) {
            document.getElementById('comments_' + id).innerHTML = ajax('showCommentForm.aspx?sh=1&Id=' + id);
        }
        function showCommentForm(id) {
            document.getElementById('form_' + id).innerHTML = ajax('showCommentForm.aspx?Id=' + id);
        }
        function postComment(id) {
            var c = document.getElementById('showContent' + id).value;
            if (c == '') { alert('请填写评论内容'); return; }
            document.getElementById('comments_' + id).innerHTML = ajax('showCommentForm.aspx?action=Post&Id=' + id + '&ContentDesc=' + encodeURIComponent(c));
            closeComment(id);
        }
        function closeComment(id) { document.getElementById('form_' + id).innerHTML = ''; }
        function DelShareCommtent(cid, id) {
            if (!confirm('确定删除该评论?')) return;
            ajax('showCommentForm.aspx?action=Del&Id=' + cid);
            showCommentContent(id);
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server">分享</h2>
        <p><a href="index.aspx?r=0"<%# CurrentCSS %>>我和好友的分享</a> | <a href="index.aspx"<%# CurrentCSS1 %>>我的分享</a> | <a href="PostShareComment.aspx">分享网址</a></p>
        <p>共 <asp:Literal ID="LtrCount" runat="server"></asp:Literal> 个分享</p>
        <form id="Form1" runat="server">
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <div class="share" style="clear:both;border-top:1px solid #ddd;padding:4px;">
                        <div style="float:left;width:56px;"><a href="/user/Space/?r=<%# Eval("UserID") %>"><%# GetUserHeadPic(Eval("UserID")) %></div>
                        <div style="margin-left:60px;">
                            <a href="index.aspx?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a>
                            分享了<%# GetUserShareSingleType(Eval("ShareType")) %>：
                            <a href="LinkTo.aspx?Id=<%# Eval("ShareType").ToString() == "1" ? Eval("ID") : Eval("CaseID") %>&amp;type=<%# Eval("ShareType") %>&amp;userid=<%# Eval("UserID") %>" target="_blank"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a>
                            <span class="time"><%# GetSharePostTime(Eval("PostTime")) %></span>
                            <div><%# GetSharePicStyle(Eval("ID"), Eval("ShareType"), Eval("UserID"), Eval("CaseID")) %></div>
                            <div><%# GetShareDesc(Eval("ID"), Eval("ShareType"), Eval("Description"), Eval("URL")) %></div>
                            <p><%# GetShareCommentCount(Eval("UserID"), Eval("ID")) %>
                                | <a href="javascript:void(0);" onclick="showCommentForm('<%# Eval("ID") %>');">评论</a>
                                | <%# GetOperType(Eval("ID"), Eval("UserID")) %></p>
                            <div id="comments_<%# Eval("ID") %>"></div>
                            <div id="form_<%# Eval("ID") %>"></div>
                        </div>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

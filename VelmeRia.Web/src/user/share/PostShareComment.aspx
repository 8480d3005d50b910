<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PostShareComment.aspx.cs" Inherits="VelmeRia.Web.user.share.PostShareComment" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>分享网址</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // /Inc/Ajax/getFriend.aspx 的好友列表点选后调用
        function $(id) { return document.getElementById(id); }
        function closediv(o) { $('span_Receiver').innerHTML = ''; $('postType0').checked = true; }
        function chooseFriend() {
            var x = new XMLHttpRequest();
            x.open('GET', '/Inc/Ajax/getFriend.aspx?Action=Start&Type=radio&Name=' + encodeURIComponent($('FriendIDGroup').value), false);
            x.send(null);
            $('span_Receiver').innerHTML = x.responseText || '没有找到好友';
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><%= GetUserHeadPic() %> 分享网址</h2>
        <p><a href="index.aspx?r=0">我和好友的分享</a> | <a href="index.aspx">我的分享</a> | <a href="PostShareComment.aspx">分享网址</a></p>
        <div id="GetMessage" runat="server" class="error"></div>
        <form method="get" action="PostShareComment.aspx">
            <input type="hidden" name="postaction" value="add" />
            <p>网址：<br /><input type="text" name="shareurl" size="60" value="<%= Server.HtmlEncode(Gurl ?? "") %>" /></p>
            <p>标题：<br /><input type="text" name="Title" size="60" /></p>
            <p>说明：<br /><textarea name="tcontent" rows="4" cols="60"></textarea></p>
            <p><label><input type="radio" name="postType" value="1" checked="checked" /> 分享给所有人</label>
                <label><input type="radio" name="postType" id="postType0" value="0" /> 只推荐给好友</label>
                <input type="text" id="FriendIDGroup" runat="server" size="12" /> <input type="button" value="选择好友" onclick="chooseFriend();" />
                <input type="text" id="Txt_Receiver" readonly="readonly" size="12" />
                <input type="hidden" id="Hid_UserID" runat="server" /></p>
            <p><span id="span_Receiver" runat="server"></span></p>
            <p><input type="submit" value="分享" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WriteLetter.aspx.cs" Inherits="VelmeRia.Web.user.Letter.WriteLetter" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>写私信</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function $(id) { return document.getElementById(id); }
        function closediv(d) { d.style.display = "none"; }
        // 从好友中选收信人: Inc/Ajax/getFriend 返回的每项点击后填入 Txt_Receiver / Hid_UserID
        function ShowFriends() {
            var x = new XMLHttpRequest();
            x.open("GET", "/Inc/Ajax/getFriend.aspx?Action=Start&Type=radio&Name=" + encodeURIComponent($("Txt_Receiver").value), true);
            x.onreadystatechange = function () {
                if (x.readyState == 4) { $("movie_idwindow").innerHTML = x.responseText || "没有找到好友"; $("movie_idwindow").style.display = "block"; }
            };
            x.send(null);
        }
    </script>
</head>
<body>
    <p class="nav"><a href="/user/Letter/Inbox.aspx">收件箱</a> | <a href="/user/Letter/OutBox.aspx">发件箱</a> | <a href="/user/Letter/Notice.aspx">通知</a> | <a href="/user/Letter/WriteLetter.aspx">写私信</a></p>
    <h2 id="pagetitle" runat="server">写私信</h2>
    <form id="form1" runat="server">
        <div id="div_Suc" runat="server" visible="false"></div>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <p>收信人：<span id="span_Receiver" runat="server"></span>
            <input type="text" id="Txt_Receiver" runat="server" /> <input type="button" value="从好友中选" onclick="ShowFriends()" />
            <asp:HiddenField ID="Hid_UserID" runat="server" /></p>
        <div id="movie_idwindow" style="display:none;border:1px solid #ccc;padding:8px;"></div>
        <p>标题：<br /><input type="text" id="Txt_Title" runat="server" maxlength="50" size="50" /></p>
        <p>内容：<br /><asp:TextBox ID="Txt_Content" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="发送" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>

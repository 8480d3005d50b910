<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupDiscussInfo.aspx.cs" Inherits="VelmeRia.Web.user.Group.GroupDiscussInfo" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组话题</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function ajax(url, fn) { var x = new XMLHttpRequest(); x.open('GET', url, true); x.onload = function () { fn(x.responseText); }; x.send(); }
        function $(id) { return document.getElementById(id); }
        function ReplyDis(id, name, floor) { $('IsReply').value = floor; $('Content').focus(); }
        function SaveEditDis(id) {
            ajax('/Inc/Ajax/DisCussInfoEdit.aspx?Action=SaveContent&DisID=' + id + '&Content=' + encodeURIComponent($('Content' + id).value), function (t) { $('Div_Content' + id).innerHTML = t; });
        }
        function HideDis(id) { ajax('/Inc/Ajax/DisCussInfoEdit.aspx?Action=getReplyContent&DisID=' + id, function (t) { $('Div_Content' + id).innerHTML = '<div>' + t + '</div>'; }); }
        document.onclick = function (e) {
            var a = e.target, rev = a.getAttribute && a.getAttribute('rev'), id = rev && a.getAttribute('tempid');
            if (rev == 'EditDis') ajax('/Inc/Ajax/DisCussInfoEdit.aspx?Action=getContent&DisID=' + id, function (t) { $('Div_Content' + id).innerHTML = t; $('Content' + id).style.display = ''; });
            if (rev == 'ShowMsg' && confirm(a.innerHTML + '?'))
                ajax('/Inc/Ajax/DelGroupMemAjax.aspx?Type=' + a.getAttribute('deltype') + '&groupid=' + id + '&userid=' + a.getAttribute('userid'), function (t) {
                    if (a.getAttribute('deltype') == 'DelTopTopic') location.href = '/user/Group/' + t; else location.reload();
                });
        };
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a> | <a href="calrania.aspx">群组话题</a> | <a id="A_ReturnTop" runat="server">返回群组</a></p>
        <p><a id="A_A_Return1" runat="server"><img id="Img_GroupIMG" runat="server" src="/images/grouppic.jpg" alt="" style="width:48px;" /></a>
            <span id="Span_GroupName" runat="server"></span> <a id="A_Return" runat="server">返回群组</a></p>
        <h2 id="H_TopicName" runat="server"></h2>
        <p>回复：<span id="P_Count" runat="server">0</span></p>
        <ul id="Div_OpTopic" runat="server"></ul>
        <div id="div_Suc" runat="server" visible="false"></div>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <ul class="posts">
            <asp:Repeater ID="Rpt_ReList" runat="server">
                <ItemTemplate>
                    <%# getContent(Eval("ID"), Eval("GroupID"), Eval("UserID"), Eval("Content"), Eval("PostTime"), Eval("LastModifyTime"), Eval("ReplyTack"), Eval("SeriesNum"), Eval("State"), Eval("UserName"), Eval("FilePath"), Eval("Name")) %>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server"></div>
        <p><a id="A_ReturnTop1" runat="server">返回群组</a></p>
        <form id="form1" runat="server">
            <div id="Div_JoinGroup" runat="server">
                <p>加入群组后才能回复。<input type="button" id="but_Join" runat="server" value="加入此群" /></p>
            </div>
            <div id="Div_NewTopic" runat="server">
                <h3 id="board-post">回复</h3>
                <p><textarea id="Content" runat="server" rows="6" cols="60"></textarea></p>
                <p><asp:Button ID="Button1" runat="server" Text="回复" OnClick="Button1_Click" /></p>
            </div>
            <asp:HiddenField ID="DisID" runat="server" />
            <asp:HiddenField ID="GroupID" runat="server" />
            <asp:HiddenField ID="IsReply" runat="server" Value="0" />
        </form>
    </div>
</body>
</html>

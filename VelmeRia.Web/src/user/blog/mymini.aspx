<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="mymini.aspx.cs" Inherits="VelmeRia.Web.user.blog.mymini" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>心情日记</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function ajax(method, url, body) {
            var x = new XMLHttpRequest();
            x.open(method, url, false);
            if (body) x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send(body || null);
            return x.responseText;
        }
        function showMiniComment(mid) {
            document.getElementById('mc_' + mid).innerHTML = ajax('GET', '/Inc/Ajax/MiniComment.aspx?action=show&mid=' + mid);
        }
        function saveMiniContent(mid, f) {
            var c = document.getElementById('conent_' + mid).value;
            if (c == '') { alert('请填写回复内容'); return; }
            ajax('GET', '/Inc/Ajax/MiniComment.aspx?action=Save&mid=' + mid + '&content=' + encodeURIComponent(c));
            showMiniComment(mid);
        }
        function delMiniComment(uid, bid, mid, f) {
            ajax('GET', '/Inc/Ajax/MiniComment.aspx?action=Del&uid=' + uid + '&bid=' + bid + '&mid=' + mid);
            showMiniComment(mid);
        }
        function Delete(id) {
            if (!confirm('确定删除?')) return;
            if (ajax('POST', '/user/blog/mymini.aspx', 'Option=Delete&ID=' + id) == '1') location.reload(); else alert('删除失败');
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><asp:Image ID="ImgHead" runat="server" /> <%# Server.HtmlEncode(myname ?? "") %>的心情日记</h2>
        <p><a href="mymini.aspx">我的心情</a> | <a href="recentmini.aspx">好友的心情</a></p>
        <div id="DivMsg" runat="server">心情日记已发表</div>
        <form method="post" action="mymini.aspx">
            <p><%= sList %> <input type="text" name="TxtContent" size="50" maxlength="250" />
                <input type="hidden" name="Action" value="Submit" /><input type="submit" value="发表" /></p>
        </form>
        <p>共 <asp:Literal ID="LtrNum" runat="server"></asp:Literal> 条</p>
        <form id="form1" runat="server">
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <div class="mini">
                        <%# ShowType(Eval("mType")) %><%# Eval("Content") %> <%# Eval("PostTime") %> <%# myid == UserID ? "<a href=\"javascript:Delete(" + Eval("ID") + ");\">删除</a>" : "" %>
                        <a href="javascript:showMiniComment(<%# Eval("ID") %>);">回复(<%# Eval("Comments") %>)</a>
                        <div id="mc_<%# Eval("ID") %>"></div>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="article.aspx.cs" Inherits="VelmeRia.Web.user.blog.article" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>日志</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function postOption(option, id, done) {
            var x = new XMLHttpRequest();
            x.open('POST', 'article.aspx?r=<%# blid %>', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Option=' + option + '&ID=' + id);
            if (x.responseText == '1') done(); else alert('操作失败');
        }
        function DeleteComment(id) {
            if (confirm('确定删除该评论?')) postOption('DelComment', id, function () { location.reload(); });
        }
        function DeleteBlog(id) {
            if (confirm('确定删除该日志?')) postOption('DelBlog', id, function () { location.href = 'myblog.aspx'; });
        }
        // 关键字广告: 日志里出现的广告关键字 (/AllKeywords.aspx, 逗号分隔), 在日志旁列出其广告 (adsbykeywords.aspx)
        function getText(url, done) {
            var x = new XMLHttpRequest();
            x.open('GET', url, true);
            x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) done(x.responseText); };
            x.send(null);
        }
        window.onload = function () {
            var text = document.getElementById('blog-content').innerText;
            getText('/AllKeywords.aspx', function (t) {
                var keys = t.split(',');
                for (var i = 0; i < keys.length; i++)
                    if (keys[i] != '' && text.indexOf(keys[i]) > -1)
                        getText('/Inc/Ajax/adsbykeywords.aspx?keyword=' + encodeURIComponent(keys[i]), function (ads) { document.getElementById('blog-ads').innerHTML += ads; });
            });
        };
    </script>
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><img id="ImgPortrait" runat="server" /> <%# Server.HtmlEncode(unm ?? "") %>的日志</h2>
        <p><asp:HyperLink ID="HypList" runat="server"></asp:HyperLink> (共 <asp:Literal ID="LtrNum" runat="server"></asp:Literal> 篇)
            <%# uid == UserID ? " | <a href=\"edit.aspx?r=" + blid + "\">编辑</a> | <a href=\"javascript:DeleteBlog(" + blid + ");\">删除</a>" : "" %></p>
        <form id="form1" runat="server">
            <h3><asp:Literal ID="LtrTitle" runat="server"></asp:Literal></h3>
            <p><asp:Literal ID="LtrTime" runat="server"></asp:Literal></p>
            <div class="content" id="blog-content"><asp:Literal ID="LtrContent" runat="server"></asp:Literal></div>
            <div id="blog-ads"></div>
            <p><asp:Literal ID="LtrReads" runat="server"></asp:Literal> | <asp:Literal ID="LtrComments" runat="server"></asp:Literal></p>
            <div id="blog-cmtlist">
                <asp:Repeater ID="RptComment" runat="server">
                    <ItemTemplate>
                        <div class="comment">
                            <img src="<%# GetSmallHeadPic(Eval("UserPortrait")) %>" alt="" width="30" />
                            <a href="userblog.aspx?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a>
                            (<%# Server.HtmlEncode(Convert.ToString(Eval("UserNetwork"))) %>) <%# Eval("PostTime") %>
                            <%# ShowDelComm(Eval("UserID"), uid, Eval("ID")) %>
                            <p><%# Server.HtmlEncode(Convert.ToString(Eval("Content"))) %></p>
                        </div>
                    </ItemTemplate>
                </asp:Repeater>
            </div>
        </form>
        <form method="post" action="article.aspx?r=<%# blid %>">
            <p>发表评论：<br /><textarea name="TxtComment" rows="4" cols="60"></textarea></p>
            <p><input type="hidden" name="Comment" value="Submit" /><input type="submit" value="评论" /></p>
        </form>
    </div>
</body>
</html>

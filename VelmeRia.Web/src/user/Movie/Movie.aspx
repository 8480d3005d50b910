<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Movie.aspx.cs" Inherits="VelmeRia.Web.user.Movie.Movie" EnableSessionState="True" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">电影</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 页面代码输出的按钮调用这些函数; 都经由 /Inc/MovieAjax.aspx 完成
        function ajax(q, done) {
            var x = new XMLHttpRequest();
            x.open('GET', '/Inc/MovieAjax.aspx?' + q + '&t=' + new Date().getTime(), true);
            x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) done(x.responseText); };
            x.send(null);
        }
        function $(id) { return document.getElementById(id); }
        function mid() { return $('HidMovieID').value; }
        function SaveComm(content, id) { ajax('Action=Save&movieid=' + id + '&Content=' + encodeURIComponent(content), function (t) { $('Common').innerHTML = t; }); }
        function EditComm(id) { ajax('Action=Edit&movieid=' + id, function (t) { $('Common').innerHTML = t; }); }
        function MoreGut(id, a) { ajax('Action=' + a + '&movieid=' + id, function (t) { $('span_Gut').innerHTML = t; }); }
        function Think(a) { ajax('Action=' + a + '&movieid=' + mid(), function (t) { $('p_result').innerHTML = t.split('|')[0]; }); }
        function Score(s) { ajax('Action=SaveScore&movieid=' + mid() + '&Score=' + s, function (t) { $('p_result').innerHTML = t; $('span_star').className = 'rate-star rate-star' + s; }); }
        function showDivMovie(id, server, url) { $('player').innerHTML = '<iframe src="/Inc/Ajax/playmovie.aspx?ID=' + id + '&p=' + server + '&QURL=' + encodeURIComponent(url) + '" width="520" height="420" frameborder="0"></iframe>'; }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="MovieList.aspx">电影</a> | <a href="MyMovie.aspx">我的电影</a> | <a href="FriendMovie.aspx">好友的电影</a> | <a href="TopFriend.aspx">好友排行</a></p>
        <p>类型：<asp:Literal ID="Lit_SortName" runat="server"></asp:Literal></p>
        <form id="form1" runat="server">
            <p><input type="text" id="moviename" runat="server" /> <a href="javascript:location.href='Search.aspx?Action=S&amp;Type=Key&amp;Key='+encodeURIComponent(document.getElementById('moviename').value)">搜索电影</a></p>
            <h2><em id="em_Name" runat="server"></em></h2>
            <img id="Img_Movie" runat="server" width="120" alt="" style="float:left;margin-right:10px;" />
            <p><span id="span_Name" runat="server"></span> <a id="A_Upload" runat="server">上传海报</a></p>
            <p>导演：<span id="span_Director" runat="server"></span></p>
            <p>主演：<span id="span_Billing" runat="server"></span></p>
            <p>年份：<a id="a_Year" runat="server"></a>　类型：<span id="sapn_Sort" runat="server"></span></p>
            <div id="p_result" runat="server"></div>
            <p>我的评分：<span id="span_star" runat="server"></span>
                <a href="javascript:Score(1)">1</a> <a href="javascript:Score(2)">2</a> <a href="javascript:Score(3)">3</a> <a href="javascript:Score(4)">4</a> <a href="javascript:Score(5)">5</a>　
                <a id="a_Think" runat="server" href="javascript:Think('Think')">想看</a> | <a id="a_NoThink" runat="server" href="javascript:Think('NoThink')">不想看</a></p>
            <div style="clear:both;"></div>
            <h3>剧情</h3>
            <p id="span_Gut" runat="server"></p>
            <h3>在线观看</h3>
            <div id="MovieListURL" runat="server"></div>
            <div id="player"></div>
            <h3>我的评论</h3>
            <div id="Common" runat="server"></div>
            <asp:HiddenField ID="HidMovieID" runat="server" />
        </form>
        <h3>好友评论 (<span id="span_Cnt" runat="server"></span>)</h3>
        <asp:Repeater ID="Rpt_Comm" runat="server">
            <ItemTemplate>
                <div class="comm" style="border-bottom:1px solid #ddd;padding:4px 0;">
                    <img src="<%# getHead(Eval("FilePath"), Eval("UserID")) %>" width="30" alt="" />
                    <a href="/user/Space/index.aspx?r=<%# Eval("UserID") %>"><%# Eval("UserName") %></a>
                    <span class="<%# getCSS(Eval("Score")) %>"><%# Eval("Score") %></span> <%# getContent(Eval("Comment")) %>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <h3>热门电影</h3>
        <asp:Repeater ID="Rpt_HotMovie" runat="server">
            <ItemTemplate><a href="Movie.aspx?ID=<%# Eval("MovieID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Title"))) %></a> </ItemTemplate>
        </asp:Repeater>
    </div>
</body>
</html>

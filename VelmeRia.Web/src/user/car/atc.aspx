<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="atc.aspx.cs" Inherits="VelmeRia.Web.user.car.atc" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会活动</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function atcOp(url, done) { var x = new XMLHttpRequest(); x.open('GET', url, true); x.onload = function () { done(x.responseText); }; x.send(null); }
        function AtcAction(action, id) { atcOp('/Inc/Ajax/caratcoperator.aspx?action=' + action + '&id=' + id, function (r) { if (r.charAt(0) != '0') alert('操作失败'); else if (action == 'del') location.href = 'atclist.aspx'; else location.reload(); }); }
        function getCarIntro(id, a) { atcOp('/Inc/Ajax/getCarIntro.aspx?id=' + id, function (r) { document.getElementById('carintro').innerHTML = r; }); }
        window.onload = function () {
            var links = document.getElementsByTagName('a');
            for (var i = 0; i < links.length; i++) if (links[i].getAttribute('rev') == 'VerifiedMember')
                links[i].onclick = function () { AtcAction('verifiedmember', this.getAttribute('iid')); };
            atcOp('/Inc/Ajax/caratcoperator.aspx?action=relatedscenic&hid=<%= CAI.HID %>&params=' + encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(CAI.Line ?? "") %>'), function (r) { document.getElementById('related').innerHTML = r; });
        };
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="index.aspx">车友会</a> | <a href="clublist.aspx">所有车友会</a> | <a href="myclub.aspx">我的车友会</a> | <a href="atclist.aspx">所有活动</a> | <a href="step1.aspx">创建车友会</a></p>
        <p>车友会：<span id="cname" runat="server"></span></p>
        <h2 id="pagetitle" runat="server"><span id="hname" runat="server"></span></h2>
        <div id="sucmsg" runat="server"></div>
        <div id="ERRMSG" runat="server" class="error"></div>
        <p id="P_Result" runat="server">
            <a href="signup.aspx?id=<%= AID %>">报名参加</a> | <a id="modifyatc" runat="server">修改活动</a> | <a id="addCal" runat="server">添加日程</a> | <a href="atcmap.aspx?id=<%= AID %>">路线地图</a>
            | <a href="javascript:void(0);" onclick="AtcAction('recommend', <%= AID %>)">推荐活动</a> | <a href="javascript:void(0);" onclick="if (confirm('确定删除此活动吗？')) AtcAction('del', <%= AID %>)">删除活动</a></p>
        <table>
            <tr><th>发起人：</th><td><%# getUsernames(CAI.UserID) %></td></tr>
            <tr><th>活动时间：</th><td><%# CAI.StartTime.ToShortDateString() %> - <%# CAI.EndTime.ToShortDateString() %></td></tr>
            <tr><th>集合：</th><td><%# CAI.AssembleTime %> <%# Server.HtmlEncode(CAI.HADDress) %></td></tr>
            <tr><th>出发时间：</th><td><%# CAI.GoTime %></td></tr>
            <tr><th>途经景点：</th><td><%# getIntro(Server.HtmlEncode(CAI.Line)) %> <div id="carintro"></div></td></tr>
            <tr><th>车型要求：</th><td><%# Server.HtmlEncode(CAI.CarType) %></td></tr>
            <tr><th>人均费用：</th><td><%# Server.HtmlEncode(CAI.PrPrice) %></td></tr>
            <tr><th>推荐：</th><td><%# isorno(CAI.isRec) %></td></tr>
            <tr><th>日程：</th><td><span id="calcount" runat="server"></span> 天</td></tr>
        </table>
        <h3>活动介绍</h3>
        <p><%# Server.HtmlEncode(CAI.HDesc) %></p>
        <h3>参加要求</h3>
        <p><%# Server.HtmlEncode(CAI.HAppeal) %></p>
        <h3>相关活动</h3>
        <div id="related"></div>
        <form id="form1" runat="server">
        <h3>报名成员</h3>
        <asp:DataList ID="hidmember" runat="server">
            <ItemTemplate><span style="<%# ccstyle(Eval("Islock")) %>"><%# getLinkUser(Eval("UserID")) %> (<%# Server.HtmlEncode(Convert.ToString(Eval("PNum"))) %>人) <%# Verified(Eval("Islock"), Eval("ID")) %></span></ItemTemplate>
        </asp:DataList>
        <h3>活动相册</h3>
        <div id="hdAlbum" runat="server">
            <asp:DataList ID="myalbum" runat="server"><ItemTemplate><%# Eval("d") %></ItemTemplate></asp:DataList>
        </div>
        <h3>活动日志</h3>
        <ul>
            <asp:Repeater ID="myBlog" runat="server"><ItemTemplate><%# Eval("d") %></ItemTemplate></asp:Repeater>
        </ul>
        <h3>评论</h3>
        <ul class="comments">
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <li><a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a> (<%# getArea(Eval("Province")) %>) <span class="time"><%# Eval("CreatTime") %></span>
                        <a href="javascript:void(0);" <%# Eval("availDel") %> onclick="AtcAction('delcomment', <%# Eval("ID") %>)">删除</a>
                        <p><%# Server.HtmlEncode(Convert.ToString(Eval("Content"))) %></p></li>
                </ItemTemplate>
            </asp:Repeater>
        </ul>
        <div id="DivPage" runat="server"></div>
        <p><textarea id="body1" runat="server" rows="4" cols="50"></textarea></p>
        <asp:HiddenField ID="hid" runat="server" />
        <p><input type="submit" id="sendcomments" runat="server" value="发表评论" onserverclick="sendcomments_ServerClick" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Group.cs" Inherits="VelmeRia.Web.user.Group.Group" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function Confirm(a, msg, title, fn) { if (confirm(msg.replace(/<[^>]*>/g, ''))) fn(); }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a> | <a href="calrania.aspx">群组话题</a></p>
        <div style="float:left;width:220px;">
            <p><img id="Img_GroupHead" runat="server" src="/images/grouppic.jpg" alt="" /></p>
            <ul id="Ul_GroupAdminOp" runat="server"></ul>
            <h3>成员 (<span id="Span_UserCount" runat="server">0</span>) <a id="A_AllMember" runat="server">全部</a></h3>
            <ul>
                <asp:Repeater ID="Rpt_MemberList" runat="server">
                    <ItemTemplate>
                        <li><a href="/user/space/?r=<%# Eval("UserID") %>"><img src="<%# getHead(Eval("FilePath"), Eval("UserID")) %>" alt="" /> <%# Eval("UserName") %></a></li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
            <h3>管理员 <a id="A_Edit" runat="server">设置</a></h3>
            <ul>
                <asp:Repeater ID="Rpt_GroupAdminList" runat="server">
                    <ItemTemplate>
                        <li><%# getUserName(Eval("UserID")) %> <%# getGradeName(Eval("Grade")) %></li>
                    </ItemTemplate>
                </asp:Repeater>
            </ul>
        </div>
        <div style="margin-left:240px;">
            <h2 id="H2_GroupName" runat="server"></h2>
            <p id="P_Publicity" runat="server"></p>
            <p id="P_GroupType" runat="server"></p>
            <div id="Div_sect" runat="server"></div>
            <div id="div_Error" runat="server" visible="false" class="error"></div>
            <div id="Div_Album" runat="server">
                <h3>群组相册</h3>
                <asp:DataList ID="groupalbum" runat="server">
                    <ItemTemplate>
                        <a href="/user/Album/PhotoView.aspx?r[0]=<%# Eval("PhotoID") %>"><img src="<%# GetSmallPic(Convert.ToString(Eval("FilePath")), 0) %>" alt="" /></a>
                    </ItemTemplate>
                </asp:DataList>
            </div>
            <h3>讨论区 (<span id="span_DiscussCount" runat="server">0</span>)</h3>
            <table class="topics">
                <tr><th>话题</th><th>作者</th><th>回复</th><th>最后回复</th></tr>
                <asp:Repeater ID="Rpt_DiscussList" runat="server">
                    <ItemTemplate>
                        <tr<%# getTopCss(Eval("TopNum")) %>>
                            <td><%# getIsTop(Eval("TopNum")) %><a href="GroupDiscussInfo.aspx?DisID=<%# Eval("ID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("Topic"))) %></a></td>
                            <td><%# getUserName(Eval("UserID")) %></td>
                            <td class="replys"><%# Eval("Replys") %></td>
                            <td><%# getTime(Eval("LastPostTime"), Eval("ID")) %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
            <div id="DivPage" runat="server"></div>
            <form id="form1" runat="server">
                <div id="Div_JoinGroup" runat="server">
                    <p>加入群组后才能发表话题。<input type="button" id="but_Join" runat="server" value="加入此群" /></p>
                </div>
                <div id="PostDiss" runat="server">
                    <h3>发表新话题</h3>
                    <p>标题：<br /><input type="text" id="Topic" runat="server" maxlength="40" /></p>
                    <p>内容：<br /><textarea id="Content" runat="server" rows="6" cols="60"></textarea></p>
                    <p><asp:Button ID="Button1" runat="server" Text="发表" OnClick="Button1_Click" /></p>
                </div>
                <asp:HiddenField ID="Hid_GroupID" runat="server" />
            </form>
        </div>
    </div>
</body>
</html>

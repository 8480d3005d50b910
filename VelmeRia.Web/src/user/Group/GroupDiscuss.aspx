<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupDiscuss.aspx.cs" Inherits="VelmeRia.Web.user.Group.GroupDiscuss" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组讨论区</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a> | <a href="calrania.aspx">群组话题</a></p>
        <p><a id="A_A_Return1" runat="server"><img id="Img_GroupIMG" runat="server" src="/images/grouppic.jpg" alt="" style="width:48px;" /></a></p>
        <h2><span id="Span_GroupName" runat="server"></span> 的讨论区 <a id="A_Return" runat="server">返回群组</a></h2>
        <p>共 <span id="P_Count" runat="server">0</span> 个话题</p>
        <div id="div_Suc" runat="server" visible="false"></div>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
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
            <div id="Div_NewTopic" runat="server">
                <h3>发表新话题</h3>
                <p>标题：<br /><input type="text" id="Topic" runat="server" maxlength="40" /></p>
                <p>内容：<br /><textarea id="Content" runat="server" rows="6" cols="60"></textarea></p>
                <p><asp:Button ID="Button1" runat="server" Text="发表" OnClick="Button1_Click" /></p>
            </div>
            <asp:HiddenField ID="Hid_GroupID" runat="server" />
        </form>
    </div>
</body>
</html>

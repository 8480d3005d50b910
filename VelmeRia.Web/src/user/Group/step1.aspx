<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupAdd.aspx.cs" Inherits="VelmeRia.Web.user.Group.GroupAdd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>创建群组</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a></p>
        <h2 id="Title" runat="server">创建群组</h2>
        <ul id="div1" runat="server">
            <li id="Li_Step1" runat="server">第一步：群组信息</li>
            <li id="Li_Step2" runat="server">第二步：群组头像</li>
            <li id="Li_Step3" runat="server">第三步：群组成员</li>
            <li id="Li_Step4" runat="server">完成</li>
        </ul>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <form id="form1" runat="server">
            <p>群组名称：<br /><input type="text" id="Txt_GroupName" runat="server" maxlength="15" /></p>
            <p>群组类型：<br /><asp:DropDownList ID="GroupType" runat="server"></asp:DropDownList></p>
            <p>群组公告：<br /><textarea id="Txt_Bulletin" runat="server" rows="5" cols="50"></textarea></p>
            <p>所属网络：<br /><select id="Sel_NetWork" runat="server"></select></p>
            <p>公开性：<asp:RadioButtonList ID="Rad_Publicity" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0" Selected="True">公开</asp:ListItem>
                    <asp:ListItem Value="1">半公开</asp:ListItem>
                    <asp:ListItem Value="2">私密</asp:ListItem>
                </asp:RadioButtonList></p>
            <asp:HiddenField ID="Hid_GroupID" runat="server" />
            <p><input type="submit" id="Submit1" runat="server" value="创建群组" onserverclick="Submit1_ServerClick" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Album.aspx.cs" Inherits="VelmeRia.Web.user.Group.Album" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组相册</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a></p>
        <p><a id="A_A_Return1" runat="server"><img id="Img_GroupIMG" runat="server" src="/images/grouppic.jpg" alt="" style="width:48px;" /></a></p>
        <h2><span id="Span_GroupName" runat="server"></span> 的相册 <a id="A_Return" runat="server">返回群组</a></h2>
        <p>共 <span id="P_Count" runat="server">0</span> 个相册 | <a id="A_newAlbum" runat="server">创建群相册</a></p>
        <div id="div_Suc" runat="server" visible="false"></div>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <form id="form1" runat="server">
            <asp:Repeater ID="DataList1" runat="server">
                <ItemTemplate><%# Eval("d") %></ItemTemplate>
            </asp:Repeater>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PhotoEdit.aspx.cs" Inherits="VelmeRia.Web.user.Album.PhotoEdit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>编辑照片</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2>编辑照片: <%= Server.HtmlEncode(AbInf.Title ?? "") %> (<%= PhotoCount %> 张)</h2>
        <p><a href="photos.aspx">我的相册</a> | <a href="photos.aspx?a=all">好友的相册</a> | <a href="tphotos.aspx">被圈的好友</a> | <a href="AlbumNew.aspx">创建新相册</a></p>
        <p><a href="Albumview.aspx?r[1]=<%= AbInf.AlbumID %>">浏览相册</a> | <a href="photoAdd.aspx?r=<%= AbInf.AlbumID %>">上传照片</a></p>
        <form id="form1" runat="server">
            <div id="wrap" runat="server">
                <ul>
                    <asp:Repeater ID="formrpt" runat="server">
                        <ItemTemplate><%# Eval("d1") %></ItemTemplate>
                    </asp:Repeater>
                </ul>
                <input type="hidden" name="formphotoids" value="<%= PhotoIDS %>" />
                <p><input type="submit" value="保存修改" /></p>
            </div>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

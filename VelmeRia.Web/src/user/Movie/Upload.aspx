<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Upload.aspx.cs" Inherits="VelmeRia.Web.user.Movie.Upload" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">上传海报</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="MovieList.aspx">电影</a> | <a href="MyMovie.aspx">我的电影</a> | <a href="FriendMovie.aspx">好友的电影</a> | <a href="TopFriend.aspx">好友排行</a></p>
        <h2>上传海报：<span id="H_Title" runat="server"></span></h2>
        <div id="div_Suc" runat="server" class="suc" visible="false"></div>
        <div id="div_Error" runat="server" class="err" visible="false"></div>
        <form id="form1" runat="server" enctype="multipart/form-data">
            <p><img id="Img" runat="server" width="120" alt="" /></p>
            <p>海报图片 (jpg, gif, png)：<input type="file" id="upfile" runat="server" /></p>
            <p><input type="submit" id="Button1" runat="server" value="上传" onserverclick="Button1_ServerClick" />
                <a id="a_Return" runat="server">返回影片</a></p>
            <asp:HiddenField ID="HidMovieID" runat="server" />
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserHeadPhoto.aspx.cs" Inherits="VelmeRia.Web.user.Space.UserHeadPhoto" EnableSessionState="True" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>头像</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">头像</h2>
        <p><a href="UserBase.aspx">基本资料</a> | <a href="UserContact.aspx">联系方式</a> | <a href="EducationInfo.aspx">教育</a> | <a href="UserCareer.aspx">工作</a> | <a href="UserLove.aspx">兴趣</a> | <a href="UserHeadPhoto.aspx">头像</a> | <a href="/user/default.aspx">首页</a></p>
        <%= GetDivStr %>
        <div class="error"><%= Session["ErrMSG"] %></div>
        <p>当前头像：<img src="<%= HeadImage %>" alt="" /> <img src="<%= HeadImage2 %>" alt="" /></p>
        <form id="uploadpicture" runat="server" enctype="multipart/form-data">
            <p>选择图片 (<%= availExtension %>，不超过 <%= availFileLength / 1024 %>K)：<input type="file" name="headfile" /></p>
            <p><input type="submit" value="上传" /></p>
        </form>
        <p><a href="camerahead.aspx">用摄像头拍照</a> | <a href="/user/Album/HeadAlbum.aspx">我的头像相册</a></p>
    </div>
</body>
</html>

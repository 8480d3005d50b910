<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="camerahead.aspx.cs" Inherits="VelmeRia.Web.user.Space.camerahead" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>拍照头像</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 把拍得的图片原样 POST 给 /SaveDtt.aspx (请求体即图片), 成功后转到它返回的地址
        function sendShot(input) {
            var x = new XMLHttpRequest();
            x.open('POST', '/SaveDtt.aspx', false);
            x.send(input.files[0]);
            location.href = x.responseText;
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">拍照头像</h2>
        <%= GetDivStr %>
        <p><%= Server.HtmlEncode(Request.QueryString["fileurl"] ?? "") %></p>
        <p>当前头像：<img src="<%= HeadImage2 %>" alt="" /></p>
        <p>拍照：<input type="file" accept="image/*" capture="user" onchange="sendShot(this)" /></p>
        <p><a href="UserHeadPhoto.aspx">上传头像</a> | <a href="/user/default.aspx">首页</a></p>
    </div>
</body>
</html>

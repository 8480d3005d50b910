<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupAddStep2.aspx.cs" Inherits="VelmeRia.Web.user.Group.GroupAddStep2" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>群组头像</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="mygroup.aspx">我的群组</a> | <a href="grouplist.aspx">所有群组</a></p>
        <h2 id="pagetitle" runat="server">群组头像：<em id="Em_GroupName" runat="server"></em></h2>
        <ul id="div1" runat="server">
            <li id="Li_Step1" runat="server">第一步：群组信息</li>
            <li id="Li_Step2" runat="server">第二步：群组头像</li>
            <li id="Li_Step3" runat="server">第三步：群组成员</li>
            <li id="Li_Step4" runat="server">完成</li>
        </ul>
        <div id="div_Suc" runat="server" visible="false"></div>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <p><img id="IMG" runat="server" alt="群组头像" src="/images/grouppic.jpg" /></p>
        <form id="form1" runat="server" enctype="multipart/form-data">
            <div id="Div_UpPic" runat="server">
                <p>选择图片 (JPG、GIF、PNG)：<br /><input type="file" id="picture" runat="server" /></p>
                <p><input type="submit" id="submit1" runat="server" value="上传头像" onserverclick="submit1_ServerClick" /></p>
            </div>
            <asp:HiddenField ID="Hid_GroupID" runat="server" />
        </form>
        <div id="Div_Result" runat="server"></div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupAlbumNew.aspx.cs" Inherits="VelmeRia.Web.user.Album.GroupAlbumNew" EnableSessionState="True" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>创建群相册</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function Confirm(a, msg, title, fn) { if (confirm(msg.replace(/<[^>]*>/g, ''))) fn(); }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="/user/Group/mygroup.aspx">我的群组</a></p>
        <h2 id="pagetitle" runat="server">创建群相册</h2>
        <div class="error"><%= Session["ErrMSG"] %></div>
        <div id="addtip" runat="server"></div>
        <form id="form1" runat="server">
            <div id="addform" runat="server">
                <p>群组：<asp:DropDownList ID="GroupID" runat="server"></asp:DropDownList></p>
                <p>相册名称：<br /><input type="text" name="title" maxlength="50" /></p>
                <p>相册描述：<br /><textarea name="desc" rows="4" cols="50"></textarea></p>
                <p>谁能看：<select name="attr">
                    <option value="0">所有人</option><option value="1">同网络的人</option><option value="2">好友</option><option value="3">仅自己</option>
                </select></p>
                <p><input type="submit" value="创建相册" /></p>
            </div>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserFav.aspx.cs" Inherits="VelmeRia.Web.manage.user.UserFav" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">会员兴趣爱好</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>会员兴趣爱好 <a href="UserList.aspx">返回列表</a></h3>
    <input type="hidden" id="txtUserID" runat="server" />
    <table>
        <tr><td>兴趣爱好：</td><td><textarea id="Favourite" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>喜欢的音乐：</td><td><textarea id="FavMusics" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>喜欢的电影：</td><td><textarea id="FavMovies" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>喜欢的动漫：</td><td><textarea id="FavCartoons" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>喜欢的游戏：</td><td><textarea id="FavGames" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>喜欢的运动：</td><td><textarea id="FavSports" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>喜欢的书：</td><td><textarea id="FavBooks" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>喜欢的格言：</td><td><textarea id="FavAdages" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>欣赏的人：</td><td><textarea id="AppreciateMen" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td>自我介绍：</td><td><textarea id="Presetation" runat="server" rows="2" cols="50"></textarea></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

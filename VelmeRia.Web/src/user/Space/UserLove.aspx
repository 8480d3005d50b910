<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserLove.aspx.cs" Inherits="VelmeRia.Web.user.Space.UserLove" EnableEventValidation="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>兴趣爱好</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">兴趣爱好</h2>
        <p><a href="UserBase.aspx">基本资料</a> | <a href="UserContact.aspx">联系方式</a> | <a href="EducationInfo.aspx">教育</a> | <a href="UserCareer.aspx">工作</a> | <a href="UserLove.aspx">兴趣</a> | <a href="UserHeadPhoto.aspx">头像</a> | <a href="/user/default.aspx">首页</a></p>
        <%= GetDivStr %>

        <form id="form1" runat="server">
            <input type="hidden" name="Type" value="Edit" />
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
            </table>
            <p><input type="submit" value="保存" /></p>
        </form>
    </div>
</body>
</html>

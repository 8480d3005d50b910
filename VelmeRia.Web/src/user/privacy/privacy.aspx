<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_default.aspx.cs" Inherits="VelmeRia.Web.user.privacy._default" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>隐私设置</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">隐私设置</h2>
        <p><a href="privacy.aspx?a=profile">个人资料和动态</a> | <a href="privacy.aspx?a=album">相册</a> | <a href="/user/Account/AccountSet.aspx">帐号设置</a> | <a href="/user/default.aspx">首页</a></p>
        <div id="profile" runat="server" visible="false">
            <form method="post" action="privacy.aspx?a=profile">
                <table>
                    <tr><td>我的空间</td><td><select name="PrivacySpace"><option value="0"<%= sected(PRI.PrivacySpace, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacySpace, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacySpace, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacySpace, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>个人资料/兴趣</td><td><select name="PrivacyFavourite"><option value="0"<%= sected(PRI.PrivacyFavourite, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyFavourite, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyFavourite, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyFavourite, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>教育和工作</td><td><select name="PrivacyEducate"><option value="0"<%= sected(PRI.PrivacyEducate, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyEducate, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyEducate, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyEducate, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>被圈的照片</td><td><select name="PrivacyLasso"><option value="0"<%= sected(PRI.PrivacyLasso, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyLasso, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyLasso, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyLasso, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>好友</td><td><select name="PrivacyFriends"><option value="0"<%= sected(PRI.PrivacyFriends, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyFriends, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyFriends, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyFriends, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>留言板</td><td><select name="PrivacyLeaveWord"><option value="0"<%= sected(PRI.PrivacyLeaveWord, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyLeaveWord, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyLeaveWord, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyLeaveWord, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>心情日记</td><td><select name="PrivacyMiniBlog"><option value="0"<%= sected(PRI.PrivacyMiniBlog, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyMiniBlog, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyMiniBlog, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyMiniBlog, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>分享</td><td><select name="PrivacyShare"><option value="0"<%= sected(PRI.PrivacyShare, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyShare, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyShare, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyShare, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>电影</td><td><select name="PrivacyMovies"><option value="0"<%= sected(PRI.PrivacyMovies, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyMovies, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyMovies, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyMovies, 3) %>>仅自己可见</option></select></td></tr>
                    <tr><td>群组</td><td><select name="PrivacyGroup"><option value="0"<%= sected(PRI.PrivacyGroup, 0) %>>全站可见</option><option value="1"<%= sected(PRI.PrivacyGroup, 1) %>>相同网络用户及好友可见</option><option value="2"<%= sected(PRI.PrivacyGroup, 2) %>>仅好友可见</option><option value="3"<%= sected(PRI.PrivacyGroup, 3) %>>仅自己可见</option></select></td></tr>
                </table>
                <p><input type="submit" value="保存" /></p>
            </form>
            <h3>我的动态中显示</h3>
            <form method="post" action="privacy.aspx?a=profile">
                <input type="hidden" name="a" value="minifeed" />
                <table>
                    <tr><td>更新资料</td><td><label><input type="radio" name="minifeedProfile_space" value="1"<%= chked(PRI.ActUpdateData, 1) %> />显示</label> <label><input type="radio" name="minifeedProfile_space" value="0"<%= chked(PRI.ActUpdateData, 0) %> />不显示</label></td></tr>
                    <tr><td>添加好友</td><td><label><input type="radio" name="minifeedFriend" value="1"<%= chked(PRI.ActAddFriend, 1) %> />显示</label> <label><input type="radio" name="minifeedFriend" value="0"<%= chked(PRI.ActAddFriend, 0) %> />不显示</label></td></tr>
                    <tr><td>留言</td><td><label><input type="radio" name="minifeedWall" value="1"<%= chked(PRI.ActLeaveWord, 1) %> />显示</label> <label><input type="radio" name="minifeedWall" value="0"<%= chked(PRI.ActLeaveWord, 0) %> />不显示</label></td></tr>
                    <tr><td>评论照片</td><td><label><input type="radio" name="minifeedPhotoComment" value="1"<%= chked(PRI.ActPicComment, 1) %> />显示</label> <label><input type="radio" name="minifeedPhotoComment" value="0"<%= chked(PRI.ActPicComment, 0) %> />不显示</label></td></tr>
                    <tr><td>退出群组</td><td><label><input type="radio" name="minifeedGroup_leave" value="1"<%= chked(PRI.ActSecede, 1) %> />显示</label> <label><input type="radio" name="minifeedGroup_leave" value="0"<%= chked(PRI.ActSecede, 0) %> />不显示</label></td></tr>
                    <tr><td>在群组发帖</td><td><label><input type="radio" name="minifeedGroupPost" value="1"<%= chked(PRI.ActDeliver, 1) %> />显示</label> <label><input type="radio" name="minifeedGroupPost" value="0"<%= chked(PRI.ActDeliver, 0) %> />不显示</label></td></tr>
                    <tr><td>评论日志</td><td><label><input type="radio" name="minifeedBlogComment" value="1"<%= chked(PRI.ActLogComment, 1) %> />显示</label> <label><input type="radio" name="minifeedBlogComment" value="0"<%= chked(PRI.ActLogComment, 0) %> />不显示</label></td></tr>
                    <tr><td>评论电影</td><td><label><input type="radio" name="minifeedMovie" value="1"<%= chked(PRI.ActMovieComment, 1) %> />显示</label> <label><input type="radio" name="minifeedMovie" value="0"<%= chked(PRI.ActMovieComment, 0) %> />不显示</label></td></tr>
                    <tr><td>圈照片</td><td><label><input type="radio" name="minifeedPhotoTag" value="1"<%= chked(PRI.ActPhotoLasso, 1) %> />显示</label> <label><input type="radio" name="minifeedPhotoTag" value="0"<%= chked(PRI.ActPhotoLasso, 0) %> />不显示</label></td></tr>
                    <tr><td>评论分享</td><td><label><input type="radio" name="minifeedShareComment" value="1"<%= chked(PRI.ActShareComment, 1) %> />显示</label> <label><input type="radio" name="minifeedShareComment" value="0"<%= chked(PRI.ActShareComment, 0) %> />不显示</label></td></tr>
                </table>
                <p><input type="submit" value="保存" /></p>
            </form>
        </div>
        <div id="wrap" runat="server" visible="false">
            <form method="post" action="privacy.aspx?a=album">
                <input type="hidden" name="a" value="album" />
                <table>
                    <asp:Repeater ID="albumform" runat="server">
                        <ItemTemplate>
                            <tr><td><img src="<%# getCover(Eval("AlbumID")) %>" alt="" /></td><td><%# Eval("Title") %></td>
                                <td><select name="attr[<%# Eval("AlbumID") %>]"><option value="0"<%# sected(Eval("Privacy"), 0) %>>全站可见</option><option value="1"<%# sected(Eval("Privacy"), 1) %>>相同网络用户及好友可见</option><option value="2"<%# sected(Eval("Privacy"), 2) %>>仅好友可见</option><option value="3"<%# sected(Eval("Privacy"), 3) %>>仅自己可见</option></select></td></tr>
                        </ItemTemplate>
                    </asp:Repeater>
                </table>
                <p><input type="submit" value="保存" /></p>
            </form>
        </div>
    </div>
</body>
</html>

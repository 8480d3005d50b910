<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Search.aspx.cs" Inherits="VelmeRia.Web.user.Space.Search" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>找同学同事</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function ajax(url, data, done) {
            var x = new XMLHttpRequest();
            x.open("POST", url, true);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.onreadystatechange = function () { if (x.readyState == 4) done(x.responseText); };
            x.send(data);
        }
        function Greet(id) {
            ajax("/user/friend/friendAjax.aspx", "Option=Greet&FriendID=" + id, function (r) { alert(r == "1" ? "已打招呼" : "操作失败"); });
        }
        // 加为好友: 成功后执行 callback (如 addok(id))
        function AddFrd(id, name, pic, callback) {
            ajax("/user/friend/friendAjax.aspx", "Option=ApplyFrd&FriendID=" + id, function (r) { if (r == "1") eval(callback); else alert("操作失败"); });
        }
        function addok(id) { document.getElementById("act_" + id).innerHTML = "<li>等待好友验证</li>"; }
    </script>
</head>
<body>
    <p class="nav"><a href="/user/friend/list.aspx">我的好友</a> | <a href="/user/friend/search.aspx">找朋友</a></p>
    <h2 id="pagetitle" runat="server">找同学同事</h2>
    <form method="get" action="Search.aspx">
        <p><select name="r[0]">
                <option value="Company">公司</option><option value="SchoolID">学校编号</option><option value="Favourite">爱好</option>
                <option value="FavMusics">音乐</option><option value="FavMovies">电影</option><option value="FavBooks">书籍</option>
                <option value="FavSports">运动</option><option value="FavGames">游戏</option><option value="FavCartoons">动漫</option>
                <option value="AppreciateMen">欣赏的人</option>
            </select>
            <input type="text" name="r[1]" value="<%= Server.HtmlEncode(strValue ?? "") %>" /> <input type="submit" value="搜索" /></p>
    </form>
    <p><%= Count %></p>
    <ul>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <li>
                    <a href="/user/space/?r=<%# Eval("UserID") %>"><img src="<%# Eval("Photo") %>" alt="" /></a>
                    <a href="/user/space/?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a>
                    <p><%# Eval("Career") %> <%# Server.HtmlEncode(Eval("Company").ToString()) %> <span class="time"><%# Eval("Time") %></span></p>
                    <p><%# Eval("JuniorHigh") %> <%# Eval("ShoolName") %></p>
                    <p><%# Eval("minTitle") %> <%# Eval("minContent") %> <span class="time"><%# Eval("miniTime") %></span></p>
                    <ul id="act_<%# Eval("UserID") %>"><%# Eval("rightTitle") %></ul>
                </li>
            </ItemTemplate>
        </asp:Repeater>
    </ul>
    <div id="DivPage" runat="server" class="pagination"></div>
</body>
</html>

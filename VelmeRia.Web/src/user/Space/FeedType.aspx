<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FeedType.aspx.cs" Inherits="VelmeRia.Web.user.Space.FeedType" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>动态</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 删除自己的一条动态 (同一天同类的动态一并删除), 然后刷新
        function DelUserLog(id, time, type) {
            if (!confirm("确定删除这条动态?")) return;
            var x = new XMLHttpRequest();
            x.open("POST", "/user/Space/FeedList.aspx", false);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.send("Type=DelLog&ID=" + id + "&time=" + encodeURIComponent(time) + "&Actiontype=" + type);
            location.reload();
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server"><%= Server.HtmlEncode(title) %>动态</h2>
        <p><a href="/user/default.aspx">首页</a> | <a href="/user/Space/FeedList.aspx">全部动态</a> | <a href="/user/Space/index.aspx">我的主页</a></p>
        <asp:Repeater ID="RptLog" runat="server">
            <ItemTemplate><%# Eval("Time") %></ItemTemplate>
        </asp:Repeater>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.aspx.cs" Inherits="manage_index" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Frameset//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>后台管理</title>
</head>
<frameset rows="60,*" border="0" frameborder="0" framespacing="0">
    <frame name="top" src="/manage/Top.aspx" scrolling="no" noresize="noresize" />
    <frameset cols="180,*" border="0" frameborder="0" framespacing="0">
        <frame name="menu" src="/manage/Menu.aspx" scrolling="auto" noresize="noresize" />
        <frame name="main" src="/manage/main.aspx" scrolling="auto" />
    </frameset>
    <noframes>
        <body>
            <h1 id="pagetitle" runat="server">后台管理</h1>
            <p><a href="/manage/Menu.aspx">管理菜单</a></p>
        </body>
    </noframes>
</frameset>
</html>

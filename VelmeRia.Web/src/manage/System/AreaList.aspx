<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AreaList.aspx.cs" Inherits="VelmeRia.Web.manage.System.AreaList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">地区管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>地区管理 <a href="AreaAdd.aspx?r=0">添加省份</a> <a href="AreaAdd.aspx?r=1">添加城市</a> <a href="AreaList.aspx?f=1">全部</a></h3>
    <p>地区名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>名称</th><th>上级</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("Name") %></td>
                    <td><%# Eval("ParentName") %></td>
                    <td><%# Convert.ToBoolean(Eval("IsLock")) ? "锁定" : "正常" %></td>
                    <td><a href="AreaEdit.aspx?ID=<%# Eval("ID") %>&amp;Name=<%# Server.UrlEncode(Eval("Name").ToString()) %>">修改</a>
                        <a href="AreaList.aspx?Type=Lock&amp;value=<%# Convert.ToBoolean(Eval("IsLock")) ? 0 : 1 %>&amp;id=<%# Eval("ID") %>"><%# Convert.ToBoolean(Eval("IsLock")) ? "解锁" : "锁定" %></a>
                        <a href="AreaList.aspx?Type=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除该地区及其下级地区吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

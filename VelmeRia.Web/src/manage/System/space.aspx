<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Space.aspx.cs" Inherits="VelmeRia.Web.manage.System.space" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>空间模板</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>空间模板 <a href="spaceedit.aspx?r=add">添加模板</a></h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>预览</th><th>名称</th><th>路径</th><th>积分</th><th>金币</th><th>创建时间</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><img src="<%# Eval("TPicture") %>" alt="" width="60" /></td>
                    <td><%# Eval("TName") %></td>
                    <td><%# Eval("TPath") %></td>
                    <td><%# Eval("IPoint") %></td>
                    <td><%# Eval("GPoint") %></td>
                    <td><%# Eval("CreatTime") %></td>
                    <td><%# GetLockStatic(Eval("ID")) %></td>
                    <td><a href="spaceedit.aspx?r=edit&amp;id=<%# Eval("ID") %>">修改</a>
                        <a href="space.aspx?r=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

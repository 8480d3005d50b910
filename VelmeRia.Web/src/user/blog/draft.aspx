<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="draft.cs" Inherits="VelmeRia.Web.user.blog.draft" %>
<%@ Import Namespace="VelmeRia.Web" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>草稿箱</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function DeleteDraft(id) {
            if (!confirm('确定删除该草稿?')) return;
            var x = new XMLHttpRequest();
            x.open('POST', 'draft.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Option=Delete&ID=' + id);
            if (x.responseText == '1') location.reload(); else alert('删除失败');
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server">草稿箱</h2>
        <p><a href="edit.aspx">写新日志</a> | <a href="myblog.aspx">我的日志</a> | <a href="draft.aspx">草稿箱</a></p>
        <p>共 <asp:Literal ID="LtrNum" runat="server"></asp:Literal> 篇草稿</p>
        <form id="form1" runat="server">
            <asp:Repeater ID="RptData" runat="server">
                <HeaderTemplate><ul></HeaderTemplate>
                <ItemTemplate>
                    <li><a href="edit.aspx?r=<%# Eval("ID") %>&amp;a=draft"><%# BlogUi.GetTitle(Eval("Title")) %></a>
                        <%# Eval("LastModTime") %> <a href="javascript:DeleteDraft(<%# Eval("ID") %>);">删除</a></li>
                </ItemTemplate>
                <FooterTemplate></ul></FooterTemplate>
            </asp:Repeater>
        </form>
        <div id="DivPage" runat="server"></div>
    </div>
</body>
</html>

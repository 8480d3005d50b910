<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="List.aspx.cs" Inherits="VelmeRia.Web.manage.miniblog.List" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">迷你博客管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 锁定/解锁/删除: 向 miniBlogAjax.aspx 提交 Option 与 id, 返回 1 为成功
        function blogOp(option, id) {
            var x = new XMLHttpRequest();
            x.open('POST', 'miniBlogAjax.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                if (x.responseText == '1') location.reload(); else alert('操作失败');
            };
            x.send('Option=' + option + '&id=' + id);
        }
        function LockIt(id) { blogOp('Lock', id); }
        function UnLockIt(id) { blogOp('UnLock', id); }
        function DeleteIt(id) { if (confirm('确定删除这条迷你博客吗?')) blogOp('Delete', id); }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>迷你博客管理</h3>
    <p><asp:DropDownList ID="Condtion" runat="server">
            <asp:ListItem Value="1">作者</asp:ListItem>
            <asp:ListItem Value="2">内容</asp:ListItem>
        </asp:DropDownList>
        <asp:TextBox ID="Key" runat="server"></asp:TextBox>
        排序：<asp:DropDownList ID="Order" runat="server">
            <asp:ListItem Value="1">发表时间</asp:ListItem>
            <asp:ListItem Value="2">作者</asp:ListItem>
            <asp:ListItem Value="3">评论数</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="BtnSearch_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>内容</th><th>作者</th><th>发表时间</th><th>评论</th><th>状态</th><th>推荐</th><th>操作</th></tr>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("Content") %></td>
                    <td><%# Eval("UserName") %></td>
                    <td><%# Eval("PostTime") %></td>
                    <td><%# Eval("Comments") %></td>
                    <td><%# ShowLock(Convert.ToBoolean(Eval("IsLock"))) %></td>
                    <td><%# ShowRec(Eval("isRec"), Eval("ID")) %></td>
                    <td><%# ShowLock(Convert.ToBoolean(Eval("IsLock")), Eval("ID")) %> <a href="javascript:DeleteIt('<%# Eval("ID") %>');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

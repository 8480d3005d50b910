<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="list.aspx.cs" Inherits="VelmeRia.Web.manage.group.list" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">群组管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        var groupTypes = <%= GroupTypeStr %>;
        // 改群组类型: list.aspx?action=updatetype 返回写入的行数
        function typeSelect(groupId, current) {
            var s = '<select onchange="setType(' + groupId + ', this.value)">';
            for (var i = 0; i < groupTypes.length; i++)
                s += '<option value="' + groupTypes[i][0] + '"' + (groupTypes[i][1] == current ? ' selected="selected"' : '') + '>' + groupTypes[i][1] + '</option>';
            document.write(s + '</select>');
        }
        function setType(groupId, type) {
            var x = new XMLHttpRequest();
            x.open('GET', 'list.aspx?action=updatetype&GroupID=' + groupId + '&type=' + type, true);
            x.onreadystatechange = function () { if (x.readyState == 4 && x.responseText != '1') alert('操作失败'); };
            x.send(null);
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>群组管理</h3>
    <p>群组名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>群组名</th><th>创建者</th><th>成员数</th><th>创建时间</th><th>类型</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_GroupList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("GroupID") %></td>
                    <td><a href="/user/Group/Group.aspx?GroupID=<%# Eval("GroupID") %>" target="_blank"><%# Eval("GroupName") %></a></td>
                    <td><%# Eval("UserName") %></td>
                    <td><%# Eval("Members") %></td>
                    <td><%# Eval("PostTime") %></td>
                    <td><span title="<%# getGroupType(Eval("GroupID")) %>"><script type="text/javascript">typeSelect(<%# Eval("GroupID") %>, '<%# getGroupType(Eval("GroupID")) %>');</script></span></td>
                    <td><a href="list.aspx?action=del&amp;id=<%# Eval("GroupID") %>" onclick="return confirm('确定删除该群组吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

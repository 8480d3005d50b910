<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FileManage.aspx.cs" Inherits="VelmeRia.Web.manage.Album.FileManage" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">文件管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 重命名: 以 action=rename 请求本页, 完成后刷新列表
        function resetName(file, type, name) {
            var n = prompt('新名称：', name);
            if (!n || n == name) return;
            var x = new XMLHttpRequest();
            x.open('GET', '?action=rename&type=' + type + '&name=' + encodeURIComponent(file) + '&newname=' + encodeURIComponent(n), true);
            x.onreadystatechange = function () { if (x.readyState == 4) location.reload(); };
            x.send(null);
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>文件管理 <a href="FileManage.aspx">上传目录</a></h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th></th><th>名称</th><th>大小</th><th>创建时间</th><th>修改时间</th></tr>
        <asp:Repeater ID="FileView" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# correctCheckBoxView(Eval("F"), Eval("type"), Eval("IsParent")) %></td>
                    <td><%# correctFileView(Eval("F"), Eval("type"), Eval("IsParent")) %></td>
                    <td><%# viewFileSize(Eval("FileSize")) %></td>
                    <td><%# viewtime(Eval("CreateTime")) %></td>
                    <td><%# viewtime(Eval("LastModifiedTime")) %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Button ID="delFile" runat="server" Text="删除选中" OnClick="delFile_Click" OnClientClick="return confirm('确定删除选中的文件吗?');" /></p>
    </form>
</body>
</html>

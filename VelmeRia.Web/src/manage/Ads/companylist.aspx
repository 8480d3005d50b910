<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="companylist.aspx.cs" Inherits="VelmeRia.Web.manage.Ads.companylist" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>广告商列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        // 从广告编辑页打开 (select=1) 时, 把选中的商家交回
        function selectCompany(id, name) {
            if (window.opener && window.opener.setCompany) window.opener.setCompany(id, name);
            window.close();
        }
    </script>
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>广告商列表 <a href="companyadd.aspx">添加广告商</a></h3>
    <p>商家名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>商家</th><th>联系人</th><th>电话</th><th>地址</th><th>地区</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_companyList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# Eval("ComPanyName") %></td>
                    <td><%# Eval("Contact") %></td>
                    <td><%# Eval("Tel") %></td>
                    <td><%# Eval("Address") %></td>
                    <td><%# Eval("ProvinceName") %></td>
                    <td><a href="javascript:selectCompany(<%# Eval("ID") %>, '<%# HttpUtility.JavaScriptStringEncode(Eval("ComPanyName").ToString()) %>');">选择</a>
                        <a href="companyedit.aspx?id=<%# Eval("ID") %>">修改</a>
                        <a href="companylist.aspx?action=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

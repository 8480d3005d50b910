<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EducationList.aspx.cs" Inherits="VelmeRia.Web.manage.user.EducationList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">会员教育信息</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>会员教育信息 <a href="EducationAdd.aspx?r=<%= Myid %>">添加</a> <a href="UserList.aspx">返回会员列表</a></h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>学历</th><th>学校</th><th>院系</th><th>入学年份</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><%# new string[] { "", "初中", "高中", "大学", "硕士", "博士" }[Convert.ToInt32(Eval("DegreeID")) % 6] %></td>
                    <td><%# Eval("SchoolName") %></td>
                    <td><%# Eval("Name") %></td>
                    <td><%# Eval("MatriculationYear") %></td>
                    <td><%# Eval("IsLock").ToString() == "3" ? "隐藏" : Eval("IsLock").ToString() == "1" ? "主要" : "显示" %></td>
                    <td><a href="EducationEdit.aspx?r=<%# Eval("UserID") %>&amp;ID=<%# Eval("ID") %>">修改</a>
                        <a href="EducationList.aspx?r=<%# Eval("UserID") %>&amp;Type=Lock&amp;Lock=<%# Eval("IsLock").ToString() == "3" ? 0 : 3 %>&amp;id=<%# Eval("ID") %>"><%# Eval("IsLock").ToString() == "3" ? "显示" : "隐藏" %></a>
                        <a href="EducationList.aspx?r=<%# Eval("UserID") %>&amp;Type=del&amp;id=<%# Eval("ID") %>" onclick="return confirm('确定删除吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

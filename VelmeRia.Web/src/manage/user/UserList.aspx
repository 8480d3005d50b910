<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserList.aspx.cs" Inherits="VelmeRia.Web.manage.user.UserList" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">会员列表</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>会员列表 <a href="UserList.aspx?f=1">全部</a></h3>
    <p>用户名或Email：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>用户名</th><th>Email</th><th>地区</th><th>状态</th><th>积分</th><th>注册时间</th><th>登录次数</th><th>最后登录</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_UserList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("UserID") %></td>
                    <td><%# Eval("UserName") %><%# Convert.ToInt32(Eval("Recommended")) == 2 ? " (推荐)" : "" %></td>
                    <td><%# Eval("Email") %></td>
                    <td><%# Eval("ProvinceName") %> <%# Eval("CityName") %></td>
                    <td><%# Eval("State").ToString() == "5" ? "正常" : Eval("State").ToString() == "1" ? "锁定" : Eval("State").ToString() == "0" ? "未激活" : "禁用" %></td>
                    <td><%# Eval("integral") %></td>
                    <td><%# Eval("RegTime") %></td>
                    <td><%# Eval("LoginTimes") %></td>
                    <td><%# Eval("LastLoginTime") %> <%# Eval("LastLoginIp") %></td>
                    <td><a href="UserEdit.aspx?r=<%# Eval("UserID") %>">修改</a>
                        <a href="UserBase.aspx?r=<%# Eval("UserID") %>">资料</a>
                        <a href="UserBasicPrivacy.aspx?r=<%# Eval("UserID") %>">联系方式</a>
                        <a href="UserFav.aspx?r=<%# Eval("UserID") %>">兴趣</a>
                        <a href="EducationList.aspx?r=<%# Eval("UserID") %>">教育</a>
                        <a href="CareerList.aspx?r=<%# Eval("UserID") %>">工作</a>
                        <a href="UserList.aspx?Type=Recommended&amp;flag=<%# Convert.ToInt32(Eval("Recommended")) == 2 ? 1 : 2 %>&amp;id=<%# Eval("UserID") %>"><%# Convert.ToInt32(Eval("Recommended")) == 2 ? "取消推荐" : "推荐到首页" %></a>
                        <a href="UserList.aspx?Type=del&amp;id=<%# Eval("UserID") %>" onclick="return confirm('确定删除(锁定)该会员吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="list.aspx.cs" Inherits="VelmeRia.Web.manage.car.list" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>车友会管理</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server">
    <h3>车友会管理</h3>
    <p>车友会名：<asp:TextBox ID="Key" runat="server"></asp:TextBox> <asp:Button ID="Button1" runat="server" Text="搜索" OnClick="Button1_Click" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>ID</th><th>名称</th><th>创建者</th><th>地区</th><th>会员</th><th>活动</th><th>创建时间</th><th>状态</th><th>推荐</th><th>操作</th></tr>
        <asp:Repeater ID="Rpt_ClubList" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ClubID") %></td>
                    <td><a href="/user/car/clubinfo.aspx?id=<%# Eval("ClubID") %>" target="_blank"><%# Eval("clubName") %></a></td>
                    <td><%# Eval("UserName") %></td>
                    <td><%# getAera(Eval("Province")) %> <%# getAera(Eval("City")) %></td>
                    <td><%# getMemberCnt(Eval("ClubID")) %></td>
                    <td><%# getAtcCnt(Eval("ClubID")) %></td>
                    <td><%# Eval("CreatTime") %></td>
                    <td><%# getisLock(Eval("isLock")) %></td>
                    <td><%# getisrec(Eval("isRec")) %></td>
                    <td><%# Eval("isLock").ToString() == "0" ? "<a href=\"list.aspx?action=lock&amp;id=" + Eval("ClubID") + "\">锁定</a>" : "<a href=\"list.aspx?action=unlock&amp;id=" + Eval("ClubID") + "\">解锁</a>" %>
                        <%# Eval("isRec").ToString() == "0" ? "<a href=\"list.aspx?action=rec&amp;id=" + Eval("ClubID") + "\">推荐</a>" : "<a href=\"list.aspx?action=unrec&amp;id=" + Eval("ClubID") + "\">取消推荐</a>" %>
                        <a href="list.aspx?action=del&amp;id=<%# Eval("ClubID") %>" onclick="return confirm('确定删除该车友会吗?');">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div id="DivPage" runat="server"></div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="VelmeRia.Web.user.Space.profileedit._default" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>空间模板</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function userTemplate(id, ipoint, gpoint) {
            if (confirm('使用此模板需要 ' + ipoint + ' 积分、' + gpoint + ' 金币，确定使用?')) location.href = 'default.aspx?r=get&id=' + id;
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server">空间模板</h2>
        <p><a href="default.aspx?r=mr">恢复默认模板</a> | <a href="/Inc/skin/SkinList.aspx">更多装扮</a> | <a href="/user/Space/MySpace.aspx">预览我的空间</a> | <a href="/user/default.aspx">首页</a></p>
        <asp:Repeater ID="RptData" runat="server">
            <ItemTemplate>
                <div style="float:left;width:160px;margin:6px;">
                    <p><img src="<%# GetReview(Eval("TPicture")) %>" alt="" width="150" /></p>
                    <p><%# Eval("TName") %> (积分 <%# Eval("IPoint") %> / 金币 <%# Eval("GPoint") %>)</p>
                    <p><%# GetTPATH(Eval("ID"), Eval("TPath"), Eval("IPoint"), Eval("GPoint")) %></p>
                </div>
            </ItemTemplate>
        </asp:Repeater>
        <div id="DivPage" runat="server" style="clear:both;"></div>
    </div>
</body>
</html>

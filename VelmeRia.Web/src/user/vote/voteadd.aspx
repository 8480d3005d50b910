<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="voteadd.aspx.cs" Inherits="VelmeRia.Web.user.vote.voteadd" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>发起投票</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function addOption() {
            var n = document.getElementById('OpNum'), i = parseInt(n.value) + 1;
            if (i > 20) return;
            var p = document.createElement('p'); p.innerHTML = '选项' + i + '：<input type="text" name="Option_' + i + '" maxlength="100" />';
            document.getElementById('options').appendChild(p); n.value = i;
        }
    </script>
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="votes.aspx">我的投票</a> | <a href="newvote.aspx">好友的投票</a> | <a href="hotvote.aspx">热门投票</a> | <a href="fnvote.aspx">朋友们的投票</a></p>
        <h2>发起投票</h2>
        <div id="div_Error" runat="server" visible="false" class="error"></div>
        <form id="form1" runat="server">
            <p>投票主题：<br /><asp:TextBox ID="Title" runat="server" MaxLength="100" Columns="50" />
                <asp:RequiredFieldValidator ID="RequireTitle" runat="server" ControlToValidate="Title" ErrorMessage="请填写投票主题" CssClass="error" /></p>
            <p>投票说明：<br /><asp:TextBox ID="Intro" runat="server" TextMode="MultiLine" Rows="4" Columns="50" /></p>
            <div id="options">
                <p>选项1：<input type="text" name="Option_1" maxlength="100" /></p>
                <p>选项2：<input type="text" name="Option_2" maxlength="100" /></p>
                <p>选项3：<input type="text" name="Option_3" maxlength="100" /></p>
                <p>选项4：<input type="text" name="Option_4" maxlength="100" /></p>
            </div>
            <p><a href="javascript:addOption();">增加选项</a></p>
            <asp:HiddenField ID="OpNum" runat="server" Value="4" />
            <p>投票方式：<asp:RadioButtonList ID="Mode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="1" Selected="True">单选</asp:ListItem>
                    <asp:ListItem Value="2">多选</asp:ListItem>
                </asp:RadioButtonList></p>
            <p><asp:CheckBox ID="isEnd" runat="server" Text="设置结束时间" /> <input type="text" id="EndTime" runat="server" /> (如 2030-01-01)</p>
            <p><asp:CheckBox ID="IsFriend" runat="server" Text="只有好友可以参与" /></p>
            <p><asp:Button ID="Button1" runat="server" Text="发起投票" OnClick="Button1_Click" /></p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="edit.aspx.cs" Inherits="VelmeRia.Web.user.blog.edit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>日志</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <h2 id="pagetitle" runat="server"><asp:Literal ID="LtrCaption" runat="server"></asp:Literal></h2>
        <p><a href="myblog.aspx">我的日志</a> | <a href="frdblog.aspx">好友的日志</a> | <a href="draft.aspx">草稿箱</a></p>
        <div id="DivError" runat="server" class="error">标题和内容不能都为空</div>
        <div id="DivDS" runat="server">已保存到<a href="draft.aspx">草稿箱</a></div>
        <form id="form1" runat="server">
            <p>标题：<br /><asp:TextBox ID="TxtTitle" runat="server" MaxLength="40" Width="400"></asp:TextBox></p>
            <p>内容：<br /><textarea id="TxtContent" runat="server" rows="14" cols="80"></textarea></p>
            <p>隐私：<asp:DropDownList ID="DdlPrvcy" runat="server"></asp:DropDownList></p>
            <asp:HiddenField ID="HidBlogId" runat="server" />
            <asp:HiddenField ID="HidIsDraft" runat="server" />
            <asp:HiddenField ID="calid" runat="server" />
            <p>
                <asp:Button ID="BtnSave" runat="server" Text="发布" OnClick="BtnSave_Click" />
                <asp:Button ID="BtnDraft" runat="server" Text="存为草稿" OnClick="BtnDraft_Click" />
                <asp:Button ID="BtnDel" runat="server" Text="删除" OnClick="BtnDel_Click" OnClientClick="return confirm('确定删除?');" />
            </p>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="guestbook.aspx.cs" Inherits="VelmeRia.Web.guestbook" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>意见反馈</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <form id="form1" runat="server">
    <div id="content" runat="server" style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="/help/index.aspx">帮助</a> | <a href="/about/Default.aspx">关于我们</a></p>
        <h2 id="pagetitle" runat="server">意见反馈</h2>
        <div id="Div1" runat="server">
            <div id="div_Suc" runat="server" visible="false"></div>
            <div id="div_Error" runat="server" visible="false" class="error"></div>
            <p id="p_return" runat="server" style="display:none"><a href="guestbook.aspx">返回留言列表</a></p>
            <p>您的意见或建议：<br />
                <asp:TextBox ID="question" runat="server" TextMode="MultiLine" Rows="5" Columns="60"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Requirequestion" runat="server" ControlToValidate="question" ErrorMessage="请填写留言内容" CssClass="error" EnableClientScript="false"></asp:RequiredFieldValidator></p>
            <p><asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" /></p>
        </div>
        <div id="list" runat="server">
            <asp:Repeater ID="Rpt_SysNotepad" runat="server">
                <ItemTemplate>
                    <div style="border-bottom:1px solid #ddd;padding:4px 0;">
                        <p><b><%# Eval("UserName") %></b> <%# Eval("PostTime") %></p>
                        <p><%# Server.HtmlEncode(Eval("Content").ToString()) %></p>
                        <p style="color:#666;"><%# Eval("ReplyContent").ToString() == "" ? "" : "管理员回复：" + Server.HtmlEncode(Eval("ReplyContent").ToString()) %></p>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
            <div id="DivPage" runat="server"></div>
        </div>
    </div>
    </form>
</body>
</html>

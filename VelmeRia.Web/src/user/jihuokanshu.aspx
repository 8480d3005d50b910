<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="jihuokanshu.aspx.cs" Inherits="VelmeRia.Web.user.jihuokanshu" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>激活看书网帐号</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="width:420px;margin:60px auto;">
        <h2>激活帐号</h2>
        <p>你在看书网的帐号还没有开通本站空间。激活后即可用看书网的 Email 和密码登录本站。</p>
        <form id="form1" runat="server">
            <p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">马上激活</asp:LinkButton></p>
        </form>
    </div>
</body>
</html>

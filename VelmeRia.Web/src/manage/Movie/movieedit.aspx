<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="movieedit.aspx.cs" Inherits="VelmeRia.Web.manage.Movie.movieedit" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">修改电影</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body style="padding:16px;">
    <form id="form1" runat="server" enctype="multipart/form-data">
    <h3>修改电影 <a href="list.aspx">返回列表</a></h3>
    <asp:HiddenField ID="HidID" runat="server" />
    <table>
        <tr><td>片名：</td><td><asp:TextBox ID="Title" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequireTitle" runat="server" ControlToValidate="Title" ErrorMessage="请输入片名" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>导演：</td><td><asp:TextBox ID="Director" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredDirector" runat="server" ControlToValidate="Director" ErrorMessage="请输入导演" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>主演：</td><td><asp:TextBox ID="Billing" runat="server" MaxLength="100"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredBilling" runat="server" ControlToValidate="Billing" ErrorMessage="请输入主演" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>上映年份：</td><td><asp:DropDownList ID="YearOnShow" runat="server"></asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredYearOnShow" runat="server" ControlToValidate="YearOnShow" ErrorMessage="请选择年份" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>类型：</td><td><div id="div_MovieSort" runat="server"></div></td></tr>
        <tr><td>在线观看：</td><td><select id="zt_dy" runat="server"><option value="">无</option><option value="youku">优酷</option><option value="56">56</option><option value="tudou">土豆</option><option value="bobo">bobo</option><option value="qvod">qvod</option><option value="real">real</option><option value="iask">iask</option><option value="media">media</option></select> 地址 <asp:TextBox ID="zt_url" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td>在线观看2：</td><td><select id="zt_dy1" runat="server"><option value="">无</option><option value="youku">优酷</option><option value="56">56</option><option value="tudou">土豆</option><option value="bobo">bobo</option><option value="qvod">qvod</option><option value="real">real</option><option value="iask">iask</option><option value="media">media</option></select> 地址 <asp:TextBox ID="zt_url1" runat="server" Width="300"></asp:TextBox></td></tr>
        <tr><td>剧情：</td><td><asp:TextBox ID="Gut" runat="server" TextMode="MultiLine" Rows="6" Columns="60"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredGut" runat="server" ControlToValidate="Gut" ErrorMessage="请输入剧情" CssClass="error"></asp:RequiredFieldValidator></td></tr>
        <tr><td>海报：</td><td><img id="Img" runat="server" alt="" width="80" /><br /><input type="file" id="upfile" runat="server" /> (jpg, gif, png)</td></tr>
        <tr><td></td><td><asp:CheckBox ID="IsRec" runat="server" Text="推荐" /></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>

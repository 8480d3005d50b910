<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="userlist.aspx.cs" Inherits="VelmeRia.Web.user.network.userlist" EnableViewState="false" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的网络</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <script type="text/javascript">
        function AddFriend(uid, name, pic, li) {
            var x = new XMLHttpRequest();
            x.open('POST', '/user/friend/friendAjax.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('Option=ApplyFrd&FriendID=' + uid);
            document.getElementById(li).innerHTML = x.responseText == '1' ? '等待好友验证' : '操作失败';
        }
    </script>
</head>
<body>
    <div style="margin:16px;">
        <h2 id="pagetitle" runat="server"><%# Server.HtmlEncode(areanm) %> 网络的成员</h2>
        <p><a id="AResume" runat="server" href="/user/Account/NetSet.aspx">更改我的网络</a> | <a href="/user/default.aspx">首页</a></p>
        <form id="form1" runat="server">
            <asp:Repeater ID="RptData" runat="server">
                <ItemTemplate>
                    <div style="border-bottom:1px solid #ddd;padding:6px;overflow:hidden;">
                        <a href="/user/Space/index.aspx?r=<%# Eval("UserID") %>" style="float:left;margin-right:8px;"><img src="<%# GetSmallHeadPic(Eval("FilePath")) %>" alt="" /></a>
                        <table>
                            <tr><th>姓名：</th><td><a href="/user/Space/index.aspx?r=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Convert.ToString(Eval("UserName"))) %></a></td></tr>
                            <%# GetLastMiniBlog(Eval("Content"), Eval("PostTime")) %>
                            <%# GetResume(Eval("Company"), Eval("JoinYear"), Eval("JoinMonth"), Eval("LeaveYear"), Eval("LeaveMonth")) %>
                            <%# GetSchoolWork(Eval("SchlDegreeID"), Eval("SchlMatriculationYear"), Eval("SchoolName"), Eval("SchlAcdName")) %>
                        </table>
                        <ul><%# AddFriend(Eval("UserID"), Eval("UserName"), Eval("FilePath")) %></ul>
                    </div>
                </ItemTemplate>
            </asp:Repeater>
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SendWeb.aspx.cs" Inherits="VelmeRia.Web.user.Props.SendWeb" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title id="pagetitle" runat="server">网上银行支付</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/default.aspx">首页</a> | <a href="PropsList.aspx">道具商店</a> | <a href="Send.aspx">充值</a></p>
        <h2>网上银行支付</h2>
        <p>订单号 <%= v_oid %>，金额 <%= v_amount %> 元 (<%= gName %>)</p>
        <form method="post" action="<%= System.Web.Configuration.WebConfigurationManager.AppSettings["BankGateway"] %>">
            <input type="hidden" name="v_mid" value="<%= v_mid %>" />
            <input type="hidden" name="v_oid" value="<%= v_oid %>" />
            <input type="hidden" name="v_amount" value="<%= v_amount %>" />
            <input type="hidden" name="v_moneytype" value="<%= v_moneytype %>" />
            <input type="hidden" name="v_url" value="<%= v_url %>" />
            <input type="hidden" name="v_md5info" value="<%= v_md5info %>" />
            <input type="hidden" name="v_rcvname" value="<%= v_rcvname %>" />
            <input type="hidden" name="v_rcvaddr" value="<%= v_rcvaddr %>" />
            <input type="hidden" name="v_rcvtel" value="<%= v_rcvtel %>" />
            <input type="hidden" name="v_rcvpost" value="<%= v_rcvpost %>" />
            <input type="hidden" name="v_rcvemail" value="<%= v_rcvemail %>" />
            <input type="hidden" name="v_rcvmobile" value="<%= v_rcvmobile %>" />
            <input type="hidden" name="v_ordername" value="<%= v_ordername %>" />
            <input type="hidden" name="v_orderaddr" value="<%= v_orderaddr %>" />
            <input type="hidden" name="v_ordertel" value="<%= v_ordertel %>" />
            <input type="hidden" name="v_orderpost" value="<%= v_orderpost %>" />
            <input type="hidden" name="v_orderemail" value="<%= v_orderemail %>" />
            <input type="hidden" name="v_ordermobile" value="<%= v_ordermobile %>" />
            <input type="hidden" name="remark1" value="<%= remark1 %>" />
            <input type="hidden" name="remark2" value="<%= remark2 %>" />
            <input type="submit" value="去网上银行付款" />
        </form>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BuyFriend.action.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.BuyFriend.action" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>安抚 / 折磨</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
</head>
<body>
    <div style="margin:8px;">
        <p><a href="/user/buyfriend/index.aspx">朋友买卖</a> | <a href="/user/buyfriend/user.aspx?r=<%= Convert.ToInt32(Request.QueryString["uID"]) %>"><%= HttpUtility.HtmlEncode(uName) %></a></p>
        <img src="<%= headPic %>" alt="" style="float:left;margin-right:8px;" />
        <div id="i_anfu" runat="server">
            <form method="get" action="aop.aspx"><input type="hidden" name="a" value="anfu" /><input type="hidden" name="uid" value="<%= Convert.ToInt32(Request.QueryString["uID"]) %>" />
                <p>安抚 <%= HttpUtility.HtmlEncode(uName) %>：</p>
                <p><label><input type="radio" name="ptype" value="0" checked="checked" />拥抱</label> <label><input type="radio" name="ptype" value="1" />请吃饭</label> <label><input type="radio" name="ptype" value="2" />送花</label>
                    <label><input type="radio" name="ptype" value="3" />按摩</label> <label><input type="radio" name="ptype" value="4" />唱歌</label> <label><input type="radio" name="ptype" value="5" />夸奖</label> <label><input type="radio" name="ptype" value="6" />放假</label></p>
                <p>想说的话：<input type="text" name="content" maxlength="100" /> <input type="submit" value="安抚" /></p>
            </form>
        </div>
        <div id="i_zhemo" runat="server">
            <form method="get" action="aop.aspx"><input type="hidden" name="a" value="zhemo" /><input type="hidden" name="uid" value="<%= Convert.ToInt32(Request.QueryString["uID"]) %>" />
                <p>折磨 <%= HttpUtility.HtmlEncode(uName) %>：</p>
                <p><label><input type="radio" name="ptype" value="0" checked="checked" />罚站</label> <label><input type="radio" name="ptype" value="1" />扫地</label> <label><input type="radio" name="ptype" value="2" />挠痒痒</label>
                    <label><input type="radio" name="ptype" value="3" />俯卧撑</label> <label><input type="radio" name="ptype" value="4" />洗碗</label> <label><input type="radio" name="ptype" value="5" />抄书</label> <label><input type="radio" name="ptype" value="6" />小黑屋</label></p>
                <p>想说的话：<input type="text" name="content" maxlength="100" /> <input type="submit" value="折磨" /></p>
            </form>
        </div>
    </div>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Menu.aspx.cs" Inherits="VelmeRia.Web.manage.Menu" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理菜单</title>
    <link href="/css/base.css" rel="stylesheet" type="text/css" />
    <base target="main" />
</head>
<body style="padding:8px;">
    <h3 id="pagetitle" runat="server">管理菜单</h3>
    <div id="getMenu" runat="server">
        <h4>管理员</h4>
        <ul>
            <li><a href="/manage/admin/adminList.aspx">管理员列表</a></li>
            <li><a href="/manage/admin/adminEdit.aspx?Type=add">添加管理员</a></li>
            <li><a href="/manage/admin/modifypwd.aspx">修改密码</a></li>
        </ul>
        <h4>会员</h4>
        <ul>
            <li><a href="/manage/user/UserList.aspx">会员列表</a></li>
        </ul>
        <h4>内容</h4>
        <ul>
            <li><a href="/manage/blog/List.aspx">日志管理</a></li>
            <li><a href="/manage/miniblog/List.aspx">迷你博客管理</a></li>
            <li><a href="/manage/Album/AlbumList.aspx">相册管理</a></li>
            <li><a href="/manage/Album/PhotoList.aspx">照片管理</a></li>
            <li><a href="/manage/Album/FileManage.aspx">文件管理</a></li>
            <li><a href="/manage/group/list.aspx">群组管理</a></li>
        </ul>
        <h4>车友会</h4>
        <ul>
            <li><a href="/manage/car/list.aspx">车友会管理</a></li>
            <li><a href="/manage/car/IntroList.aspx">景点介绍</a></li>
            <li><a href="/manage/car/IntroAdd.aspx">添加景点介绍</a></li>
        </ul>
        <h4>电影</h4>
        <ul>
            <li><a href="/manage/Movie/list.aspx">电影列表</a></li>
            <li><a href="/manage/Movie/movieadd.aspx">添加电影</a></li>
            <li><a href="/manage/Movie/sortlist.aspx">电影类别</a></li>
            <li><a href="/manage/Movie/sortadd.aspx">添加类别</a></li>
        </ul>
        <h4>广告</h4>
        <ul>
            <li><a href="/manage/Ads/adslist.aspx">广告列表</a></li>
            <li><a href="/manage/Ads/adsadd.aspx">添加广告</a></li>
            <li><a href="/manage/Ads/companylist.aspx">广告商列表</a></li>
            <li><a href="/manage/Ads/companyadd.aspx">添加广告商</a></li>
        </ul>
        <h4>道具</h4>
        <ul>
            <li><a href="/manage/Props/Propslist.aspx">道具列表</a></li>
            <li><a href="/manage/Props/PropsAdd.aspx">添加道具</a></li>
            <li><a href="/manage/Props/OrderList.aspx">订单列表</a></li>
        </ul>
        <h4>理财</h4>
        <ul>
            <li><a href="/manage/Financial/FinancialList.aspx">理财类别</a></li>
        </ul>
        <h4>帮助</h4>
        <ul>
            <li><a href="/manage/Help/HelpList.aspx">帮助列表</a></li>
            <li><a href="/manage/Help/HelpAdd.aspx">添加帮助</a></li>
        </ul>
        <h4>系统</h4>
        <ul>
            <li><a href="/manage/System/AreaList.aspx">地区管理</a></li>
            <li><a href="/manage/System/VocationList.aspx">行业管理</a></li>
            <li><a href="/manage/System/VocationAdd.aspx?Flag=0">添加行业</a></li>
            <li><a href="/manage/System/space.aspx">空间模板</a></li>
            <li><a href="/manage/System/SysSmtp.aspx">邮件服务器</a></li>
            <li><a href="/manage/System/SysEmail.aspx">系统邮件模板</a></li>
            <li><a href="/manage/System/EmailSet.aspx">通知信模板</a></li>
            <li><a href="/manage/System/SendEmail.aspx">提醒未登录会员</a></li>
            <li><a href="/manage/System/SysKeyWord.aspx">过滤词与注册开关</a></li>
            <li><a href="/manage/System/sysnotepad.aspx">留言反馈</a></li>
            <li><a href="/import_qualalix.aspx">导入看书网会员</a></li>
        </ul>
    </div>
</body>
</html>

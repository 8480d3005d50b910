<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="friendAjax.aspx.cs" Inherits="VelmeRia.Web.user.friend.friendAjax" %>

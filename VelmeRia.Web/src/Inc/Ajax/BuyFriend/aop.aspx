<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="aop.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.BuyFriend.aop" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="op.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.BuyFriend.op" %>

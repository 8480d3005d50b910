<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetFriendsForGroup.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.GetFriendsForGroup" %>

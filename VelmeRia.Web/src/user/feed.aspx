<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="feed.aspx.cs" Inherits="VelmeRia.Web.user.feed" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MiniComment.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.MiniComment" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NotiAjax.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.NotiAjax" %>

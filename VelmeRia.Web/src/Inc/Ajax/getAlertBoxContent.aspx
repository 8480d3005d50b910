<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getAlertBoxContent.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.getAlertBoxContent" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DelGroupMemAjax.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.DelGroupMemAjax" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="del.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.DelAjax" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CarOpAjax.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.CarOpAjax" %>

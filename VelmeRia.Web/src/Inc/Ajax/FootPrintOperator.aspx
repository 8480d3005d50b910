<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FootPrintOperator.cs" Inherits="VelmeRia.Web.Inc.Ajax.FootPrintOperator" %>

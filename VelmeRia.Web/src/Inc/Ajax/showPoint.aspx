<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="showPoint.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.showPoint" %>

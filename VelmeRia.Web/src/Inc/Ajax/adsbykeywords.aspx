<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="adsbykeywords.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.adsbykeywords" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="left.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.left" %>

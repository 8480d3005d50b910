<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="gethrmenu.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.gethrMenu" %>

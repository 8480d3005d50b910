<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getFriend.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.getFriend" %>

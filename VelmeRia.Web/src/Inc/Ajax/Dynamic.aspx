<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Dynamic.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.Dynamic" %>

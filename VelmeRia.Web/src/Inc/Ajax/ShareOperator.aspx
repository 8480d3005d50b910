<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShareOperator.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.ShareOperator" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="photooperator.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.PhotoOperator" %>

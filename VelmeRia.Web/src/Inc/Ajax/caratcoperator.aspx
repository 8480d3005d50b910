<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="caratcoperator.cs" Inherits="VelmeRia.Web.Inc.Ajax.caratcoperator" %>

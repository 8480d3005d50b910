<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="miniBlogAjax.cs" Inherits="VelmeRia.Web.manage.miniblog.miniBlogAjax" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DisCussInfoEdit.cs" Inherits="VelmeRia.Web.Inc.Ajax.DisCussInfoEdit" %>

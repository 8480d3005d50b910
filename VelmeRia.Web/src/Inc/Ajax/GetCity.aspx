<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetCity.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.GetCity" %>

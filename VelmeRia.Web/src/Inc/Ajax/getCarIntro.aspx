<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="getCarIntro.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.getCarIntro" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MovieAjax.aspx.cs" Inherits="VelmeRia.Web.Inc.MovieAjax" EnableSessionState="True" %>

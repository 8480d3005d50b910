<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="playmovie.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.playmovie" %>

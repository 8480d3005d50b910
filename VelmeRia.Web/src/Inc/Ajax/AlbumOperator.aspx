<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AlbumOperator.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.AlbumOperator" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetLetterCount.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.GetLetterCount" %>

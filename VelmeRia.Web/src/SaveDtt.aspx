<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SaveDtt.aspx.cs" Inherits="VelmeRia.Web.SaveDtt" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_interface.aspx.cs" Inherits="VelmeRia.Web.passport._interface" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="port.aspx.cs" Inherits="VelmeRia.Web.user.port" %>

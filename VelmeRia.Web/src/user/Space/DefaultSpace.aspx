<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DefaultSpace.aspx.cs" Inherits="VelmeRia.Web.user.Space.DefaultSpace" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MySpace.aspx.cs" Inherits="VelmeRia.Web.user.Space.MySpace" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AllKeywords.cs" Inherits="VelmeRia.Web.AllKeywords" %>

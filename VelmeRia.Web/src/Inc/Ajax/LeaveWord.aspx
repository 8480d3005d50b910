<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LeaveWord.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.LeaveWord" %>

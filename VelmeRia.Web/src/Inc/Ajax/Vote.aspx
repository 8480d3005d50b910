<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Vote.cs" Inherits="VelmeRia.Web.Inc.Ajax.Vote" %>

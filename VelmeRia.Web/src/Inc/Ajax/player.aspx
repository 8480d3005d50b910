<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="player.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.player" %>

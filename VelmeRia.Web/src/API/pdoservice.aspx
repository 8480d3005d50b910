<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pdoservice.aspx.cs" Inherits="VelmeRia.Web.API.pdoservice" EnableSessionState="True" %>
<form id="form1" runat="server"></form>

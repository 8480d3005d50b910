<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="group.aspx.cs" Inherits="VelmeRia.Web.passport.group" %>
<form id="form1" runat="server"></form>

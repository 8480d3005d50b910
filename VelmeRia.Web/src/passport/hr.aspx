<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="hr.aspx.cs" Inherits="VelmeRia.Web.passport.hr" %>

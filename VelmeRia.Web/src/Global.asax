<%@ Application Inherits="VelmeRia.Web.Global" Language="C#" %>

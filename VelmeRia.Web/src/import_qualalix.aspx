<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="import_qualalix.cs" Inherits="VelmeRia.Web.import_qualalix" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="blogAjax.aspx.cs" Inherits="VelmeRia.Web.manage.blog.blogAjax" %>

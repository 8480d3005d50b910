<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="comment.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.CommentIndex" %>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="showCommentForm.aspx.cs" Inherits="VelmeRia.Web.user.share.showCommentForm" %>

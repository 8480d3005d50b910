<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PhotoCommentAdd.cs" Inherits="VelmeRia.Web.user.Album.PhotoCommentAdd" %>

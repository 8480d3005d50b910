<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GroupMemberList.aspx.cs" Inherits="VelmeRia.Web.Inc.Ajax.GroupMemberList" %>

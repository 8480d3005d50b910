<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../../linkto.aspx.cs" Inherits="user_share_LinkTo" %>

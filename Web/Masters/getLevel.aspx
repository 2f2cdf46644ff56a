<%@ Page Language="C#" AutoEventWireup="true" CodeFile="getLevel.aspx.cs" Inherits="Masters_getLevel" %>

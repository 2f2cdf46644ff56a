<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AjaxEmpCodeValid.aspx.cs" Inherits="Masters_AjaxEmpCodeValid" %>
